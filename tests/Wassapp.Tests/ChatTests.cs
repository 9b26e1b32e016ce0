using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Wassapp.Tests
{
    [Collection("Server")]
    public class ChatTests : IDisposable
    {
        ServerFixture Server;
        ListenThread Listener = new ListenThread();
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
            Server.WaitForLine("message " + Other.GetFullNumber() + " -> " + Me.GetFullNumber());
            LoginMe();

            WAMessage queued = ServerFixture.Take<WAMessage>(Events);
            Assert.Equal("while you were away", queued.Body);
            Assert.Equal(Other.GetFullNumber(), queued.From);
            Assert.Equal(Other.GetFullNumber(), queued.Name);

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

            ServerFixture.Take<EventArgs>(Events);
            Assert.Equal(0, Events.Count);
            elsewhere.Stop();
        }

        [Fact]
        public void TheContactsWindowSendsShowsAndKeepsMessages()
        {
            Peer peer = LoginOther();
            Assert.NotNull(ServerFixture.Login(Me));
            var owner = new Form();
            var form = new FormContacts(Me);
            form.Show(owner);
            StorageTests.Call(form, "Event_AddContact", new Contact("Other", Other.GetFullNumber()), EventArgs.Empty);
            var chat = StorageTests.Field<WebBrowser>(form, "chatControl");
            Pump(() => chat.Tag != null);
            var list = StorageTests.Field<DevExpress.XtraEditors.ImageListBoxControl>(form, "listContacts");
            list.SelectedIndex = 0;

            StorageTests.Field<DevExpress.XtraEditors.ButtonEdit>(form, "textMessage").Text = "hi :happy: www.example.org";
            StorageTests.Call(form, "textMessage_KeyPress", null, new KeyPressEventArgs('\r'));
            Assert.Equal("hi \uE057 www.example.org", peer.TakeMessage());

            peer.SendMessage(Me.GetFullNumber(), "hello back");
            Pump(() => chat.Document.Body.Parent.OuterHtml.Contains("hello back"));

            // After a dialog (which disables the window a while), selected again, the chat is drawn
            // anew from the log.
            form.Enabled = false;
            form.Enabled = true;
            list.SelectedIndex = -1;
            list.SelectedIndex = 0;
            string html = chat.Document.Body.Parent.OuterHtml;
            Assert.Contains("hi <img", html);
            Assert.Contains("hello back", html);
            Assert.Contains("<a href=\"http://www.example.org\">www.example.org</a>", html);
            Assert.Contains("E057.png", html);
            Assert.Contains("strong { color: #5aabff }", html);

            Contact contact = StorageTests.Field<Contact>(form, "CurrentUser");
            Assert.Equal(new[] { "hi \uE057 www.example.org", "hello back" }, contact.Log.Select(m => m.Body));

            // Mono's NotifyIcon still hides its balloon when finalized after Dispose, which throws
            // once the display is gone; hidden here, it has nothing left to do then.
            StorageTests.Field<NotifyIcon>(form, "notifyIcon").Visible = false;
            StorageTests.Call(form, "signOutToolStripMenuItem_Click", null, EventArgs.Empty);
            Assert.True(form.IsDisposed);
            var saved = new Contact("Other", Other.GetFullNumber());
            saved.LoadLog(Me);
            Assert.Equal(2, saved.Log.Count);
            Assert.Equal("Other", ContactList.LoadContacts(Me.GetFullNumber()).Contacts.Single().Name);
            owner.Dispose();
            peer.Stop();
        }

        static void Pump(Func<bool> done)
        {
            for (int i = 0; i < 200 && !done(); i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
            Assert.True(done());
        }
    }
}
