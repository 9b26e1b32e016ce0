/*
 * Registers numbers and logs them in, against the shared test server and against a scripted
 * loopback server. The registration test reads the code the server prints through
 * Server.WaitForLine. It checks that a wrong code is refused and that asking again for a
 * registered number returns the same password. The login tests use the shared SocketManager and
 * Wassapi singletons and close the socket at the end.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Xunit;

namespace Wassapp.Tests
{
    [Collection("Server")]
    public class RegistrationTests
    {
        ServerFixture Server;

        public RegistrationTests(ServerFixture server)
        {
            Server = server;
        }

        [Fact]
        public void ACodeRegistersOnlyWhenRightAndARegisteredNumberGetsItsPassword()
        {
            string id = WAPassword.Generate("356938035643809");
            // The server is expected to log the code it would send, and the pattern captures
            // everything after the colon to the end of the line.
            Assert.Equal("sent", WARegister.RequestCode("34", "622000001", id, "voice").GetKey("status"));
            string code = Server.WaitForLine("code for 34622000001 by voice: (.*)$");

            // Whichever of the two codes differs from the real one is used, so the wrong attempt
            // can never match by chance.
            WARegResult wrong = WARegister.Register("34", "622000001", code == "000-000" ? "000-001" : "000-000", id);
            Assert.Equal("fail", wrong.GetKey("status"));
            Assert.Null(wrong.GetKey("pw"));

            WARegResult right = WARegister.Register("34", "622000001", code, id);
            Assert.Equal("ok", right.GetKey("status"));
            // The password comes base64-encoded and must decode to 20 bytes, the same length
            // LoginAgainst passes as a key.
            Assert.Equal(20, Convert.FromBase64String(right.GetKey("pw")).Length);

            // Asking again for an already registered number returns ok and the same password
            // instead of a new code.
            WARegResult again = WARegister.RequestCode("34", "622000001", id);
            Assert.Equal("ok", again.GetKey("status"));
            Assert.Equal(right.GetKey("pw"), again.GetKey("pw"));
        }

        [Fact]
        public void LoginWorksWithTheNewPasswordOrTheIdentificationAndFailsOtherwise()
        {
            // The account is registered with a lower-case identification.
            Account account = Server.Register("aa:bb:cc:dd:ee:0f");

            Account loggedIn = ServerFixture.Login(account);
            Assert.Equal(account.GetFullNumber(), loggedIn.GetFullNumber());
            // A successful login leaves an output key on the singleton for the frames that follow.
            Assert.NotNull(Wassapi.GetInstance().OutputKey);

            // Each login attempt needs a fresh connection.
            Wassapi.GetInstance().Connect();
            Assert.NotNull(new WALogin().Login("34", account.Number, WAPassword.GenerateBytes("AA:BB:CC:DD:EE:0F")));

            Wassapi.GetInstance().Connect();
            // A different identification gives a different password: the login returns null and
            // the output key is cleared.
            Assert.Null(new WALogin().Login("34", account.Number, WAPassword.GenerateBytes("aa:bb:cc:dd:ee:00")));
            Assert.Null(Wassapi.GetInstance().OutputKey);
            SocketManager.GetInstance().Close();
        }

        /// <summary>
        /// Logs in against a server that sends its stream start, then what answer writes.
        /// </summary>
        static Account LoginAgainst(Action<BinTreeNodeWriter> answer)
        {
            // All frames are built up front and replayed in one write, so the server side needs no
            // protocol logic.
            var frames = new MemoryStream();
            var writer = new BinTreeNodeWriter(frames);
            writer.Write(new ProtocolTreeNode("start"));
            answer(writer);

            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // Accepting runs on a pool thread while this thread connects. After sending, the
            // server side drains whatever the client writes until the connection closes.
            Task.Run(() =>
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    client.GetStream().Write(frames.ToArray(), 0, (int)frames.Length);
                    client.GetStream().CopyTo(Stream.Null);
                }
            });
            SocketManager.GetInstance().Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
            // The login runs on its own task so that a hang shows up as a failure after 10 seconds
            // instead of blocking the test run.
            Task<Account> login = Task.Run(() => new WALogin().Login("34", "600000000", new byte[20]));
            Assert.True(login.Wait(10000), "the login hangs");
            // Closing the client ends the server's CopyTo, so its task finishes.
            SocketManager.GetInstance().Close();
            listener.Stop();
            return login.Result;
        }

        [Fact]
        public void AFailureOrAStreamEndInsteadOfTheChallengeGivesNoAccount()
        {
            // Neither a failure node nor a stream end where the challenge should be may hang the
            // login; both must give null.
            Assert.Null(LoginAgainst(writer => writer.Write(new ProtocolTreeNode("failure"))));
            Assert.Null(LoginAgainst(writer => writer.StreamEnd()));
        }
    }
}
