using System;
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
            Assert.Equal("sent", WARegister.RequestCode("34", "622000001", id, "voice").GetKey("status"));
            string code = Server.WaitForLine("code for 34622000001 by voice: (.*)$");

            WARegResult wrong = WARegister.Register("34", "622000001", code == "000-000" ? "000-001" : "000-000", id);
            Assert.Equal("fail", wrong.GetKey("status"));
            Assert.Null(wrong.GetKey("pw"));

            WARegResult right = WARegister.Register("34", "622000001", code, id);
            Assert.Equal("ok", right.GetKey("status"));
            Assert.Equal(20, Convert.FromBase64String(right.GetKey("pw")).Length);

            WARegResult again = WARegister.RequestCode("34", "622000001", id);
            Assert.Equal("ok", again.GetKey("status"));
            Assert.Equal(right.GetKey("pw"), again.GetKey("pw"));
        }

        [Fact]
        public void LoginWorksWithTheNewPasswordOrTheIdentificationAndFailsOtherwise()
        {
            Account account = Server.Register("aa:bb:cc:dd:ee:0f");

            Account loggedIn = ServerFixture.Login(account);
            Assert.Equal(account.GetFullNumber(), loggedIn.GetFullNumber());
            Assert.NotNull(Wassapi.GetInstance().OutputKey);

            Wassapi.GetInstance().Connect();
            Assert.NotNull(new WALogin().Login("34", account.Number, WAPassword.GenerateBytes("AA:BB:CC:DD:EE:0F")));

            Wassapi.GetInstance().Connect();
            Assert.Null(new WALogin().Login("34", account.Number, WAPassword.GenerateBytes("aa:bb:cc:dd:ee:00")));
            Assert.Null(Wassapi.GetInstance().OutputKey);
            SocketManager.GetInstance().Close();
        }
    }
}
