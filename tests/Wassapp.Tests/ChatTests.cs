/*
 * Runs the program's chat client against the shared test server, with a Peer signed in as a second
 * account that sends to the account this client logs in as. The constructor registers two fresh
 * accounts and sends the listener's message, typing, seen and error events into one blocking
 * queue, which the tests read in arrival order through ServerFixture.Take. Nothing arrives on that
 * queue before LoginMe, which starts the listener only after the login succeeds; Dispose stops it
 * after each test.
 */
using System;
using System.Collections.Concurrent;
using Xunit;

namespace Wassapp.Tests
{
    [Collection("Server")]
    public class ChatTests : IDisposable
    {
        ServerFixture Server;
        ListenThread Listener = new ListenThread();
        /// <summary>
        /// One queue for every kind of event keeps their order across kinds, so a test can also
        /// check that nothing else came.
        /// </summary>
        BlockingCollection<EventArgs> Events = new BlockingCollection<EventArgs>();
        Account Me;
        Account Other;

        public ChatTests(ServerFixture server)
        {
            Server = server;
            Me = server.Register();
            Other = server.Register();
            Listener.MessageReceived += (s, e) => Events.Add(e);
            Listener.TypingReceived += (s, e) => Events.Add(e);
            Listener.SeenReceived += (s, e) => Events.Add(e);
            Listener.ErrorReceived += (s, e) => Events.Add(e);
        }

        public void Dispose()
        {
            Listener.Stop();
        }

        Peer LoginOther()
        {
            Peer peer = Peer.Create();
            Assert.True(peer.Login(Other.Prefix, Other.Number, Other.Password));
            return peer;
        }

        void LoginMe()
        {
            Assert.NotNull(ServerFixture.Login(Me));
            Listener.Start();
        }

        [Fact]
        public void MessagesArriveQueuedOrLiveWithBodyAndSenderAndAreAcknowledged()
        {
            Peer peer = LoginOther();
            peer.SendMessage(Me.GetFullNumber(), "while you were away");
            // Waiting for the server's log line makes sure the message is stored before Me signs
            // in, so it arrives as a queued message and not live.
            Server.WaitForLine("message " + Other.GetFullNumber() + " -> " + Me.GetFullNumber());
            LoginMe();

            WAMessage queued = ServerFixture.Take<WAMessage>(Events);
            Assert.Equal("while you were away", queued.Body);
            Assert.Equal(Other.GetFullNumber(), queued.From);
            Assert.Equal(Other.GetFullNumber(), queued.Name);

            // The emoji lies outside the Basic Multilingual Plane and is a surrogate pair in a
            // .NET string, so the body must keep both halves intact.
            peer.SendMessage(Me.GetFullNumber(), "now \U0001F604");
            Assert.Equal("now \U0001F604", ServerFixture.Take<WAMessage>(Events).Body);
            Server.WaitForLine("received " + Me.GetFullNumber() + " -> " + Other.GetFullNumber());
            peer.Stop();
        }

        [Fact]
        public void TypingStartsAndEnds()
        {
            LoginMe();
            Peer peer = LoginOther();
            peer.SendTyping(Me.GetFullNumber(), true);
            peer.SendTyping(Me.GetFullNumber(), false);

            TypingStatus typing = ServerFixture.Take<TypingStatus>(Events);
            Assert.Equal(Other.GetFullNumber(), typing.From);
            Assert.True(typing.Typing);
            Assert.False(ServerFixture.Take<TypingStatus>(Events).Typing);
            peer.Stop();
        }

        [Fact]
        public void LastSeenIsZeroWhileOnlineAndNegativeForNever()
        {
            LoginMe();
            Peer peer = LoginOther();
            Wassapi.GetInstance().SendIq(Other.GetFullNumber(), "s.whatsapp.net");
            LastSeen online = ServerFixture.Take<LastSeen>(Events);
            Assert.Equal(Other.GetFullNumber(), online.From);
            Assert.Equal(0, online.Seconds);

            // A fresh account that has never signed in, so there is no last-seen time to give.
            string never = Server.Register().GetFullNumber();
            Wassapi.GetInstance().SendIq(never, "s.whatsapp.net");
            Assert.True(ServerFixture.Take<LastSeen>(Events).Seconds < 0);
            peer.Stop();
        }

        [Fact]
        public void ASecondLoginOfTheSameNumberEndsTheFirstSession()
        {
            LoginMe();
            Peer elsewhere = Peer.Create();
            Assert.True(elsewhere.Login(Me.Prefix, Me.Number, Me.Password));

            // Take<EventArgs> accepts whatever event the second sign-in causes first; the queue
            // must then be empty, so by now the first session has got exactly that one event.
            ServerFixture.Take<EventArgs>(Events);
            Assert.Empty(Events);
            elsewhere.Stop();
        }
    }
}
