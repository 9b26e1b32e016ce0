/*
 * Exercises FormContacts, the window a signed-in account works in, by calling its private event
 * handlers and reading its private fields by name through ServerFixture.Call and Field instead of
 * clicking. Each test gets a new window for a freshly registered account and a second registered
 * account, Other. Tests that need a session or a drawn chat go through Show first, which signs in
 * and lists Other as FormLogin does. Dispose signs out of a window that was shown and then
 * disposes both forms.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Xunit;

namespace Wassapp.Tests
{
    [Collection("Server")]
    public class ContactsWindowTests : IDisposable
    {
        Account Me;
        Account Other;
        /// <summary>
        /// Stands for the login form that owns the window; sign-out is expected to leave it
        /// visible.
        /// </summary>
        Form Owner = new Form();
        FormContacts Window;

        public ContactsWindowTests(ServerFixture server)
        {
            Me = server.Register();
            Other = server.Register();
            // Only constructed here: tests that skip Show never sign in and never show the window.
            Window = new FormContacts(Me);
        }

        public void Dispose()
        {
            // Mono's NotifyIcon still hides its balloon when finalized after Dispose, which throws
            // once the display is gone; hidden here, it has nothing left to do then.
            ServerFixture.Field<NotifyIcon>(Window, "notifyIcon").Visible = false;
            if (Window.Created)
                ServerFixture.Call(Window, "signOutToolStripMenuItem_Click", null, EventArgs.Empty);
            Window.Dispose();
            Owner.Dispose();
        }

        T Field<T>(string name)
        {
            return ServerFixture.Field<T>(Window, name);
        }

        /// <summary>
        /// Logs in and shows the window as FormLogin does, with the other account listed.
        /// </summary>
        void Show()
        {
            Assert.NotNull(ServerFixture.Login(Me));
            Window.Show(Owner);
            ServerFixture.Call(Window, "Event_AddContact", new Contact("Other", Other.GetFullNumber()), EventArgs.Empty);
            // Waits through ServerFixture.Pump until the chat browser's Tag has been set, so every
            // test finds the browser past that point before using it.
            ServerFixture.Pump(() => Field<WebBrowser>("chatControl").Tag != null);
        }

        [Fact]
        public void MessagesAreSentShownKeptAndSavedAndTheAdsPanelLoads()
        {
            Peer peer = Peer.Create();
            Assert.True(peer.Login(Other.Prefix, Other.Number, Other.Password));
            Show();
            var chat = Field<WebBrowser>("chatControl");
            var list = Field<ImageListBoxControl>("listContacts");
            list.SelectedIndex = 0;

            Field<ButtonEdit>("textMessage").Text = "hi :happy: www.example.org";
            ServerFixture.Call(Window, "textMessage_KeyPress", null, new KeyPressEventArgs('\r'));
            Assert.Equal("hi \uE057 www.example.org", peer.TakeMessage());

            peer.SendMessage(Me.GetFullNumber(), "hello back");
            // Body.Parent is the html element, so its OuterHtml is the whole page, where the
            // incoming message is awaited.
            ServerFixture.Pump(() => chat.Document.Body.Parent.OuterHtml.Contains("hello back"));

            // After a dialog (which disables the window a while), selected again, the chat is drawn
            // anew from the log.
            Window.Enabled = false;
            Window.Enabled = true;
            // Passing through -1 makes index 0 a new selection again, which has the chat drawn
            // anew from the log.
            list.SelectedIndex = -1;
            list.SelectedIndex = 0;
            string html = chat.Document.Body.Parent.OuterHtml;
            // The sent emoji is drawn as an image (E057.png) and the bare www address becomes an
            // http link.
            Assert.Contains("hi <img", html);
            Assert.Contains("hello back", html);
            Assert.Contains("<a href=\"http://www.example.org\">www.example.org</a>", html);
            Assert.Contains("E057.png", html);
            Assert.Contains("strong { color: #5aabff }", html);
            Assert.True(Field<WebBrowser>("webAds").Visible);

            // Signing out disposes the window, hides the tray icon and shows the owner again; the
            // log and contact list it saves are read back below.
            ServerFixture.Call(Window, "signOutToolStripMenuItem_Click", null, EventArgs.Empty);
            Assert.True(Window.IsDisposed);
            Assert.False(Field<NotifyIcon>("notifyIcon").Visible);
            Assert.True(Owner.Visible);
            var saved = new Contact("Other", Other.GetFullNumber());
            saved.LoadLog(Me);
            Assert.Equal(new[] { "hi \uE057 www.example.org", "hello back" }, saved.Log.Select(m => m.Body));
            Assert.Equal("Other", ContactList.LoadContacts(Me.GetFullNumber()).Contacts.Single().Name);
            peer.Stop();
        }

        [Fact]
        public void ClosingHidesToTheTrayAndABalloonClickOpensItsChat()
        {
            Show();
            Window.Close();
            Assert.False(Window.Visible);
            Assert.False(Window.IsDisposed);

            ServerFixture.Call(Window, "notifyIcon_Click", null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            Assert.True(Window.Visible);
            ServerFixture.Call(Window, "notifyIcon_Click", null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            Assert.False(Window.Visible);

            Contact other = Field<SortList<Contact>>("Contacts").Single();
            // The balloon's Tag holds the contact it was about; clicking the balloon shows the
            // window with that contact as CurrentUser.
            Field<NotifyIcon>("notifyIcon").Tag = other;
            ServerFixture.Call(Window, "notifyIcon_BalloonTipClicked", null, EventArgs.Empty);
            Assert.True(Window.Visible);
            Assert.Same(other, Field<Contact>("CurrentUser"));
        }

        [Fact]
        public void DeleteAllLogsAsksOnceAndEmptiesEveryLogWithNoChatSelected()
        {
            // This test never calls Show: the window is never shown and no one signs in, and
            // contacts are added straight through the handler.
            ServerFixture.Call(Window, "Event_AddContact", new Contact("Other", Other.GetFullNumber()), EventArgs.Empty);
            ServerFixture.Call(Window, "Event_AddContact", new Contact("Third", "34600999888"), EventArgs.Empty);
            Field<ImageListBoxControl>("listContacts").SelectedIndex = -1;
            foreach (Contact c in Field<SortList<Contact>>("Contacts"))
                c.Log.Add(new WAMessage() { Body = "old", Timestamp = "1400000000" });

            // AnswerMessageBox answers the box the handler opens with Yes and returns its text,
            // which must be the DeleteAllLogs prompt.
            Assert.Equal(Properties.Resources.DeleteAllLogs, ServerFixture.AnswerMessageBox(DialogResult.Yes,
                () => ServerFixture.Call(Window, "deleteAllLogsToolStripMenuItem_Click", null, EventArgs.Empty)));
            Assert.All(Field<SortList<Contact>>("Contacts"), c => Assert.Empty(c.Log));
        }

        [Fact]
        public void TheStatusRefreshRunsOnceAtATimeAndFillsTheStatusLine()
        {
            Show();
            Field<ImageListBoxControl>("listContacts").SelectedIndex = 0;
            // The second tick comes while the worker started by the first may still be busy; the
            // handler must not start it again, which BackgroundWorker would refuse with an
            // InvalidOperationException.
            ServerFixture.Call(Window, "updateTimer_Tick", null, EventArgs.Empty);
            ServerFixture.Call(Window, "updateTimer_Tick", null, EventArgs.Empty);
            ServerFixture.Pump(() => !Field<BackgroundWorker>("updateWorker").IsBusy);
            // Other has set no status, so the line ends with the NoStatus text after its
            // separator.
            Assert.EndsWith("| " + Properties.Resources.NoStatus, Field<Label>("labelStatus").Text);
        }

        [Fact]
        public void GoogleContactsAreImportedOnceEachAndARefusedSignInGivesNothing()
        {
            // A wrong or empty password makes the GData sign-in fail, which GetContacts turns into
            // null.
            Assert.Null(GoogleContacts.GetContacts("ana.garcia@example.com", "wrong"));
            Assert.Null(GoogleContacts.GetContacts("ana.garcia@example.com", ""));
            // An entry with an organization and no name keeps the fetch whole.
            Assert.Contains(GoogleContacts.GetContacts("ana.garcia@example.com", "secret"), c => c.Name == "Taller Ruiz");

            // Luis is already listed under 34600111222; after the import that number appears once,
            // still named Luis.
            ServerFixture.Call(Window, "Event_AddContact", new Contact("Luis", "34600111222"), EventArgs.Empty);
            var import = new FormGoogleImport(Me);
            import.ContactsImported += (o, e) => ServerFixture.Call(Window, "Event_ImportContacts", o, e);
            ServerFixture.Field<TextBox>(import, "textAccount").Text = "ana.garcia@example.com";
            ServerFixture.Field<TextBox>(import, "textPassword").Text = "secret";
            ServerFixture.Call(import, "buttonImport_Click", null, EventArgs.Empty);

            var contacts = ContactList.LoadContacts(Me.GetFullNumber()).Contacts;
            // The saved list is ordered by name, not by number: Jonas Weber's 49 number comes
            // before the 34 ones.
            Assert.Equal(new[] { "491701234567", "34600111222", "34612345678", "34933444555" },
                contacts.Select(c => c.Number));
            Assert.Equal(new[] { "Jonas Weber", "Luis", "Luis Martín", "Taller Ruiz" }, contacts.Select(c => c.Name));
        }

        [Fact]
        public void TheEmojiPickerPutsTheClickedCodeIntoTheMessageBox()
        {
            Show();
            var box = Field<EmojiBox>("EmojiBox");
            ServerFixture.Call(Window, "buttonEmoji_Click", null, EventArgs.Empty);
            Assert.True(box.Visible);

            // The second cell of the second row, nine to a row: the eleventh emoji of the list.
            ServerFixture.Call(box, "Grid_MouseClick", null, new MouseEventArgs(MouseButtons.Left, 1, 30, 30, 0));
            // Index 10 is row 1 times nine plus column 1, counting from zero.
            Assert.Equal(Emoji.GetList()[10].Code, Field<ButtonEdit>("textMessage").Text);
            Assert.False(box.Visible);
        }
    }
}
