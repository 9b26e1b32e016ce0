/*
 * Runs the main chat window after sign-in. It keeps a sorted contact list bound to the list box
 * and shows the selected contact's log as HTML paragraphs in an embedded browser. Text, typing
 * notices, presence queries and media go out through the shared Wassapi instance. Incoming traffic
 * comes from a ListenThread started on Load, whose handlers switch to the UI thread with Invoke
 * before touching Contacts or controls. Most handlers check CurrentUser, set only when the list
 * selection changes. Closing the window just hides it, so Exit and Logout unhook the closing
 * handler first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.Timers;
using System.Net.Sockets;
using System.Security.Cryptography;
using AppLimit.NetSparkle;

namespace Wassapp
{
    public partial class FormContacts : Form
    {
        /// <summary>
        /// Shared connection from Wassapi.GetInstance. Every outgoing message, typing notice,
        /// presence query and media message is sent through it.
        /// </summary>
        private Wassapi wa = Wassapi.GetInstance();
        private Account Account;

        /// <summary>
        /// Data source of listContacts, bound in the constructor, so items added or removed here
        /// show after a Refresh. It is changed only on the UI thread; updateWorker reads it through
        /// Invoke.
        /// </summary>
        private SortList<Contact> Contacts = new SortList<Contact>();
        /// <summary>
        /// Contact whose chat is open, or null when nothing is selected. Only
        /// listContacts_SelectedValueChanged assigns it, and the send controls are disabled while
        /// it is null.
        /// </summary>
        private Contact CurrentUser;

        /// <summary>
        /// Emoji picker shown and hidden by buttonEmoji_Click and hidden again after each pick.
        /// </summary>
        private EmojiBox EmojiBox;

        /// <summary>
        /// Created in FormContacts_Load rather than the constructor, and Logout calls Stop on it,
        /// so it relies on Load having run.
        /// </summary>
        private ListenThread Listener;

        /// <summary>
        /// True from the first key down that sent "typing" until timerTyping_Tick sends "not
        /// typing". It keeps the typing notice from being sent again on every key.
        /// </summary>
        private bool Typing;

        /// <summary>
        /// The account passed in supplies the number that names the stored contact list and logs,
        /// and the prefix and number used for status lookups.
        /// </summary>
        public FormContacts(Account account)
        {
            InitializeComponent();

            this.Account = account;
            // Stores the prefix in a static on GoogleContacts, so the value is shared by every use
            // of that class.
            GoogleContacts.Prefix = account.Prefix;

            // Binding comes before LoadContacts, so the loaded contacts go straight into the bound
            // list. Each item shows its DisplayName and takes its image from imageContacts by
            // IconIndex.
            listContacts.DataSource = Contacts;
            listContacts.DisplayMember = "DisplayName";
            listContacts.ImageIndexMember = "IconIndex";

            // Load all contacts from file & add them to list.
            LoadContacts();

            // The box is placed at the emoji button's location and added to the form's own
            // Controls, not to the split container. buttonEmoji_Click brings it to the front when
            // shown.
            EmojiBox = new EmojiBox(buttonEmoji.Bounds.Location, 9, 6);
            EmojiBox.AddItems(Emoji.GetList());
            EmojiBox.ItemClick += new EventHandler(Event_EmojiClicked);
            Controls.Add(EmojiBox);
        }

        /** CLASS METHODS **/
        private void Exit()
        {
            // On No nothing happens, and the window stays open or hidden as it was.
            var Response = MessageBox.Show(Properties.Resources.ExitMessage, Properties.Resources.Exit,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            if (Response == DialogResult.Yes)
            {
                // FormContacts_FormClosing cancels every close, and Application.Exit raises that
                // event. If the handler stayed hooked, the exit would be cancelled and the window
                // would only hide.
                FormClosing -= FormContacts_FormClosing;
                Application.Exit();
            }
        }

        /// <summary>
        /// Returns to the Owner form, which must be set, and closes this one for good. The closing
        /// handler is removed first for the same reason as in Exit.
        /// </summary>
        private void Logout()
        {
            Listener.Stop();
            Owner.Show();
            Owner.Refresh();
            FormClosing -= FormContacts_FormClosing;
            // Mono leaves the icon in the tray when Close disposes the form; hidden here, it leaves.
            notifyIcon.Visible = false;
            Close();
        }

        /** CONTACT METHODS **/
        private void LoadContacts()
        {
            // A null result leaves the current list untouched. Otherwise the list is cleared and
            // each stored contact goes through AddContact, so its log is loaded as well.
            var Config = ContactList.LoadContacts(Account.GetFullNumber());
            if (Config != null)
            {
                Contacts.Clear();
                foreach (Contact c in Config.Contacts)
                    AddContact(c);
            }
        }

        /// <summary>
        /// Writes the whole list under the account's full number. It is called after every add,
        /// rename, import or removal.
        /// </summary>
        private void SaveContacts()
        {
            ContactList.SaveContacts(Account.GetFullNumber(), Contacts);
        }

        /// <summary>
        /// Loads the contact's stored log for this account. Contacts created in
        /// Event_MessageReceived skip this and go straight into Contacts.
        /// </summary>
        private void AddContact(Contact contact)
        {
            Contacts.Add(contact);
            contact.LoadLog(Account);
        }

        /// <summary>
        /// Linear search with exact string comparison, returning the first match or null. Numbers
        /// must match character for character, so "34600111222" does not find a contact stored as
        /// "+34600111222".
        /// </summary>
        private Contact GetContact(string number)
        {
            foreach (Contact c in Contacts)
            {
                if (c.Number.Equals(number))
                    return c;
            }
            return null;
        }

        /** LOG METHODS **/
        private void SaveLogs()
        {
            foreach (Contact c in Contacts)
                c.SaveLog(Account);
        }

        /** MESSAGE SYSTEM **/
        private void SendMessage()
        {
            // Needs CurrentUser to be non-null, which holds because textMessage is disabled
            // otherwise. Empty text sends nothing. The text is passed through Emoji.Unemojify
            // before sending, and the log stores that same converted text.
            string text = textMessage.Text;

            if (text.Length == 0) return;
            text = Emoji.Unemojify(text);

            // Truncated to whole seconds because AppendMessage parses the stored string with
            // Convert.ToInt32. A fractional string such as "1400000000.5" would throw a
            // FormatException there.
            double timestamp = Math.Truncate(Utilities.GetTimestamp());
            wa.SendMessage(CurrentUser.Number, CurrentUser.Server, text);

            var Message = new WAMessage()
            {
                Body = text,
                From = Account.Number,
                Author = Account.Number,
                Timestamp = Convert.ToString(timestamp)
            };
            // The message is kept only in memory until SaveLogs writes the logs.
            CurrentUser.Log.Add(Message);
            AppendMessage(Properties.Resources.Me, Message); // add message to body.

            textMessage.Text = string.Empty;
            // Calling the tick handler directly sends "not typing", stops the timer and clears
            // Typing at once, instead of waiting 3 seconds.
            timerTyping_Tick(null, null); // stop typing.
        }

        /// <summary>
        /// A name equal to the Me resource marks the user's own message and gets the "me" CSS
        /// class. The timestamp string is read as whole seconds.
        /// </summary>
        private void AppendMessage(string name, WAMessage message)
        {
            bool self = name.Equals(Properties.Resources.Me);
            DateTime time = Utilities.ConvertTimestamp(Convert.ToInt32(message.Timestamp));

            // parse urls and emojis
            string body = HtmlText(message.Body);
            Match mediaMatch = Regex.Match(body, @"(https://mms[0-9]+\.whatsapp\.net/[^\.]+\.(jpg|jpeg|png|gif|bmp))");
            if (mediaMatch.Success)
            {
                // is an image, let's update the html to display the image correctly
                body = body.Replace(mediaMatch.Value, "<a href=\"" + mediaMatch.Value + "\"><img src=\"" + mediaMatch.Value + "\" style=\"width: 50px; height: 50px;\" /></a>");
            }
            else
            {
                // not an image, parse url & emoji normally
                body = Regex.Replace(body, @"([a-zA-Z]+:\/\/[^\s]+)", @"<a href=""$1"">$1</a>");
                body = Regex.Replace(body, @"((?<!:\/\/)www\.[^\s]+)", @"<a href=""http://$1"">$1</a>");
                // Runs after the URL passes, so the markup that Emojify inserts is not scanned for
                // URLs.
                body = Emoji.Emojify(body);
            }

            // Create elements
            HtmlElement p = chatControl.Document.CreateElement("p");
            // The display name is escaped too, so a contact name containing "<" cannot inject
            // markup.
            p.InnerHtml = (self ? "<strong class=\"me\">" : "<strong>") + HtmlText(name) + "</strong>: ";
            p.InnerHtml += body;

            // The time span goes into the same paragraph. The CSS positions it at the right, inside
            // the 115px padding of p.
            p.InnerHtml += "<span>" + time + "</span>";

            // Appends to the document that chatControl_DocumentCompleted filled with the
            // stylesheet, so the CSS rules apply to every paragraph.
            chatControl.Document.Body.AppendChild(p);
            // False aligns the new paragraph with the bottom of the view, keeping the newest
            // message visible.
            p.ScrollIntoView(false);

            message.Read = true;
        }

        /// <summary>
        /// Null becomes an empty string. "&amp;" is replaced first so the entities made by the
        /// later replacements are not escaped again; for example "&lt;b&gt;" becomes
        /// "&amp;lt;b&amp;gt;" and not "&amp;amp;lt;b&amp;amp;gt;".
        /// </summary>
        private static string HtmlText(string text)
        {
            if (text == null) return string.Empty;
            return text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;")
                .Replace("\"", "&quot;").Replace("'", "&#39;");
        }

        /// <summary>
        /// Only updates the label for the open chat; calls for any other contact return at once.
        /// LastSeen counts seconds back from now, and a negative value shows the Never text. For
        /// example, 120 shows the current time minus two minutes.
        /// </summary>
        private void UpdateStatus(Contact contact)
        {
            if (CurrentUser == null || !CurrentUser.IsSame(contact)) return;

            // Parts are joined with " | ". The stored status is used when non-null, otherwise the
            // NoStatus text.
            string lastseen = contact.LastSeen >= 0 ?
                DateTime.Now.AddSeconds(-contact.LastSeen).ToString() :
                Properties.Resources.Never;
            labelStatus.Text = string.Format(Properties.Resources.LastSeen, lastseen);
            labelStatus.Text += " | " + (contact.Status != null ? contact.Status : Properties.Resources.NoStatus);
        }

        /// <summary>
        /// Clears the browser body and appends every log message again, which also marks each one
        /// read. Own messages are those whose Author equals the account number; others show the
        /// matching contact's name, or the message's Name when the author is not in the list.
        /// </summary>
        private void RefreshLog()
        {
            if (CurrentUser == null) return;

            chatControl.Document.Body.InnerHtml = string.Empty;
            string name;
            Contact c;
            foreach (WAMessage message in CurrentUser.Log)
            {
                name = Properties.Resources.Me;

                // Author: if its from group chat, we display the participant
                if (!Account.Number.Equals(message.Author))
                {
                    c = GetContact(message.Author);
                    name = c != null ? c.Name : message.Name;
                }
                AppendMessage(name, message);
            }
        }

        /** EVENTS **/
        private void Event_TypingReceived(object sender, EventArgs e)
        {
            // Raised on the listener's thread. Invoke runs the body on the UI thread and waits for
            // it. The label only changes when the sender is the open contact.
            Invoke((Action)(() =>
            {
                if (CurrentUser != null)
                {
                    TypingStatus a = e as TypingStatus;
                    if (CurrentUser.Number.Equals(a.From))
                        labelComposing.Text = a.Typing ? string.Format(Properties.Resources.IsTyping, CurrentUser.Name) : string.Empty;
                }
            }));
        }

        /// <summary>
        /// An unknown sender becomes a new contact that is saved at once. The message is added to
        /// the log, which is then sorted. Any exception from Invoke or the body is caught and
        /// dropped here.
        /// </summary>
        private void Event_MessageReceived(object sender, EventArgs e)
        {
            try
            {
                Invoke((Action)(() =>
                {
                    WAMessage message = e as WAMessage;

                    // Find contact
                    Contact c = GetContact(message.From);

                    // can't find contact? add it to contact list
                    if (c == null)
                    {
                        string name;
                        if (message.IsGroupChat())
                        {
                            name = Properties.Resources.UntitledChat; // a little sloppy, but whatever.
                        }
                        else
                        {
                            name = message.Name != null ? message.Name : message.From;
                        }
                        // Added directly to Contacts instead of through AddContact, so no stored
                        // log is loaded for it.
                        c = new Contact(name, message.From, message.Server);
                        Contacts.Add(c);
                        SaveContacts();
                    }

                    // Add message to user's log
                    c.Log.Add(message);
                    // The browser only appends, so the sorted order shows the next time RefreshLog
                    // redraws the chat.
                    c.Log.Sort();

                    if (CurrentUser != null && CurrentUser.IsSame(c))
                    {
                        // Display it in log window
                        string name = c.Name;
                        // In a group chat the contact is the group, so the paragraph shows the
                        // participant who wrote the message.
                        if (message.IsGroupChat())
                        {
                            var author = GetContact(message.Author);
                            name = author != null ? author.Name : message.Name;
                        }
                        AppendMessage(name, message);
                    }

                    // Update contact list icon
                    listContacts.Refresh();

                    // Notify
                    if (ActiveForm != this || CurrentUser == null || !CurrentUser.IsSame(c))
                    {
                        // Ugly, but has to be done.
                        notifyIcon.Tag = c;
                        notifyIcon.ShowBalloonTip(5000, string.Format(Properties.Resources.MessageFrom, c.Name), message.Body, ToolTipIcon.Info);
                    }
                }));
            }
            catch { }
        }

        /// <summary>
        /// Stores the reported seconds on the matching contact. UpdateStatus then changes the label
        /// only if that contact's chat is open.
        /// </summary>
        private void Event_SeenReceived(object o, EventArgs e)
        {
            Invoke((Action)(() =>
            {
                LastSeen lastseen = e as LastSeen;

                // Find the contact
                Contact c = GetContact(lastseen.From);

                // Update last seen time
                c.LastSeen = lastseen.Seconds;

                // Update label
                UpdateStatus(c);
            }));
        }

        /// <summary>
        /// The new contact comes as the sender of FormAddContact's event. For a number already in
        /// the list, the user is asked whether to rename the existing entry; the new object itself
        /// is never added.
        /// </summary>
        private void Event_AddContact(object o, EventArgs e)
        {
            Contact contact = o as Contact;
            Contact c = GetContact(contact.Number);

            // Can't find contact?
            if (c == null)
            {
                // Add it to list.
                AddContact(contact);
            }
            else
            {
                var Response = MessageBox.Show(string.Format(Properties.Resources.ChangeNameMessage, c.Name, contact.Name),
                    Properties.Resources.ChangeName, MessageBoxButtons.YesNo);

                if (Response == DialogResult.Yes)
                {
                    c.Name = contact.Name;
                    // Renaming can change the contact's place in the sorted list, so the list is
                    // sorted again.
                    Contacts.Sort();
                }
            }

            listContacts.Refresh();
            SaveContacts();
        }

        /// <summary>
        /// The sender is the imported list. Numbers already present are skipped silently and keep
        /// their current names.
        /// </summary>
        private void Event_ImportContacts(object o, EventArgs e)
        {
            List<Contact> contacts = o as List<Contact>;
            foreach (var c in contacts)
            {
                // Can't find contact? Add it to list.
                if (GetContact(c.Number) == null)
                    AddContact(c);
            }
            listContacts.Refresh();
            SaveContacts();
        }

        /// <summary>
        /// The resource stores line breaks as the two characters backslash and n, and these are
        /// turned into real newlines. After the message, the session ends through Logout.
        /// </summary>
        private void Event_ErrorReceived(object o, EventArgs e)
        {
            Invoke((Action)(() =>
            {
                MessageBox.Show(Properties.Resources.LoggedOutMessage.Replace(@"\n", "\n"),
                    Properties.Resources.LoggedOut, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logout();
            }));
        }

        /// <summary>
        /// The emoji code is appended to the end of the text, not at the caret.
        /// </summary>
        private void Event_EmojiClicked(object sender, EventArgs e)
        {
            EmojiItem item = sender as EmojiItem;
            textMessage.Text += item.Emoji.Code;
            EmojiBox.Visible = false;
        }

        /** FORM EVENTS **/
        private void FormContacts_Load(object sender, EventArgs e)
        {
            // All four handlers are hooked before Start, so events raised as soon as the listener
            // runs are handled.
            Listener = new ListenThread();
            Listener.ErrorReceived += new EventHandler(Event_ErrorReceived);
            Listener.MessageReceived += new EventHandler(Event_MessageReceived);
            Listener.SeenReceived += new EventHandler(Event_SeenReceived);
            Listener.TypingReceived += new EventHandler(Event_TypingReceived);
            Listener.Start();

            // Update contact picture.
            updateWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Opening a chat enables the send controls, redraws the log and status, and starts
        /// timerSeen (30 s). The tick handler is also called directly, so the first presence query
        /// goes out at once. Clearing the selection disables everything and stops the timer.
        /// </summary>
        private void listContacts_SelectedValueChanged(object sender, EventArgs e)
        {
            CurrentUser = listContacts.SelectedItem as Contact;
            if (CurrentUser != null)
            {
                chatControl.Visible = true;
                textMessage.Enabled = true;
                buttonMedia.Enabled = true;
                buttonEmoji.Enabled = true;
                labelComposing.Visible = true;

                labelComposing.Text = string.Empty;

                if (CurrentUser.IsGroupChat())
                {
                    labelWindow.Text = string.Format(Properties.Resources.GroupChat, CurrentUser.Name);
                }
                else
                {
                    labelWindow.Text = string.Format(Properties.Resources.ChatWith, CurrentUser.Name, CurrentUser.Number);
                }

                RefreshLog();
                UpdateStatus(CurrentUser);
                timerSeen.Start();
                timerSeen_Tick(this, EventArgs.Empty);
            }
            else
            {
                labelComposing.Visible = false;
                chatControl.Visible = false;
                textMessage.Enabled = false;
                buttonMedia.Enabled = false;
                buttonEmoji.Enabled = false;
                labelWindow.Text = Properties.Resources.ChatWindow;
                labelStatus.Text = string.Empty;
                timerSeen.Stop();
            }
        }

        /// <summary>
        /// Clicking any button of the message editor sends the message.
        /// </summary>
        private void textMessage_Properties_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            SendMessage();
        }

        private void buttonImport_Click(object sender, EventArgs e)
        {
            contextImport.Show(Cursor.Position);
        }

        /// <summary>
        /// The item is identified by its Name; no other item starts an action.
        /// </summary>
        private void contextImport_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem.Name.Equals("toolStripGoogle"))
            {
                var Form = new FormGoogleImport(Account);
                Form.ContactsImported += Event_ImportContacts;
                Form.ShowDialog();
            }
        }

        /// <summary>
        /// Only a left click toggles the window. A right click opens contextTray, which is attached
        /// to the icon.
        /// </summary>
        private void notifyIcon_Click(object sender, EventArgs e)
        {
            MouseEventArgs mouseEvent = e as MouseEventArgs;
            if (mouseEvent.Button == MouseButtons.Left)
            {
                if (Visible)
                {
                    Hide();
                }
                else Show();
            }
        }

        /// <summary>
        /// Cancels every close, so the window's close box only hides it to the tray. Only Exit and
        /// Logout, which unhook this handler, really close the form.
        /// </summary>
        private void FormContacts_FormClosing(object sender, FormClosingEventArgs e)
        {
            Hide();
            e.Cancel = true;
        }

        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveLogs();
            Exit();
        }

        private void signOutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveLogs();
            Logout();
        }

        /// <summary>
        /// Enter arrives as '\r' in KeyPress.
        /// </summary>
        private void textMessage_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
                SendMessage();
        }

        private void buttonAddContact_Click(object sender, EventArgs e)
        {
            var Form = new FormAddContact(Account);
            Form.AddContact += Event_AddContact;
            Form.ShowDialog();
        }

        /// <summary>
        /// Removes only the list entry; the contact's log is not cleared here. Setting
        /// SelectedIndex to -1 raises SelectedValueChanged, which closes the chat and disables the
        /// send controls.
        /// </summary>
        private void removeContactToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var Response = MessageBox.Show(Properties.Resources.SureRemoveContact,
                Properties.Resources.RemoveContact, MessageBoxButtons.YesNo);

            if (Response == DialogResult.Yes)
            {
                Contacts.Remove(listContacts.SelectedItem as Contact);
                listContacts.SelectedIndex = -1;
                listContacts.Refresh();
                SaveContacts();
            }
        }

        /// <summary>
        /// contextContacts_Opening cancels the menu when nothing is selected, so contact is
        /// non-null here. The dialog is modeless, and the lambda keeps a reference to this contact.
        /// </summary>
        private void editContactToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Contact contact = listContacts.SelectedItem as Contact;
            var Form = new FormEditContact(contact.Name);
            Form.EditContact += new EventHandler((object o, EventArgs evt) =>
            {
                // Change name.
                string newname = o as string;
                contact.Name = newname;

                // Sort list & save.
                Contacts.Sort();
                SaveContacts();

                // Refresh list.
                listContacts.SelectedIndex = -1;
                // Clearing and setting the selection raises SelectedValueChanged twice, which
                // reopens the chat with the new name in the header.
                listContacts.SelectedItem = contact;
            });
            Form.Show();
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var Form = new FormAbout();
            Form.ShowDialog();
        }

        /// <summary>
        /// Typing notices work as follows: the first key down sends "typing", each key down stops
        /// timerTyping and each key up restarts it. After 3000 ms with no new key, the tick sends
        /// "not typing". For example, keys pressed one second apart produce a single "typing"
        /// notice, then "not typing" 3 s after the last key up.
        /// </summary>
        private void textMessage_KeyDown(object sender, KeyEventArgs e)
        {
            if (CurrentUser != null)
            {
                if (!Typing) // first keypress
                {
                    wa.SendTyping(CurrentUser.Number, true);
                }
                timerTyping.Stop();
                Typing = true;
            }
        }

        private void textMessage_KeyUp(object sender, KeyEventArgs e)
        {
            timerTyping.Start();
        }

        /// <summary>
        /// The timer is enabled from startup. While no chat is open it keeps ticking and does
        /// nothing.
        /// </summary>
        private void timerTyping_Tick(object sender, EventArgs e)
        {
            if (CurrentUser != null)
            {
                wa.SendTyping(CurrentUser.Number, false);
                timerTyping.Stop();
                Typing = false;
            }
        }

        private void webAds_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // The ad browser becomes visible once its page has loaded.
            webAds.Visible = true;
        }

        private void openWassappToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Show();
        }

        private void closeWassappToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Exit();
        }

        private void contextContacts_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (listContacts.SelectedItem == null)
                e.Cancel = true;
        }

        /// <summary>
        /// Opens the chat of the contact the latest balloon was about. If that contact was removed,
        /// IndexOf gives -1 and the selection is cleared. The window is then shown, restored and
        /// activated.
        /// </summary>
        private void notifyIcon_BalloonTipClicked(object sender, EventArgs e)
        {
            // Brute forced, so this is really ugly.
            if (notifyIcon.Tag != null)
            {
                listContacts.SelectedIndex = Contacts.IndexOf((notifyIcon.Tag as Contact));
            }

            if (!Visible)
                Show();

            if (WindowState == FormWindowState.Minimized)
                WindowState = FormWindowState.Normal;

            Activate();
        }

        /// <summary>
        /// The first completion, for about:blank, writes the stylesheet through DocumentText, which
        /// triggers another navigation and completion. Setting Tag to true stops that loop and
        /// leaves the styled page as the target of AppendMessage. The 115px right padding of p
        /// leaves room for the timestamp span.
        /// </summary>
        private void chatControl_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            if (chatControl.Tag != null) return;

            string html = string.Empty;
            html += "<style>";
            html += "* { font-family: Segoe UI, Arial; font-size: 11px; margin: 0; padding: 2px; }";
            html += "p { position: relative; margin-bottom: 2px; padding-right: 115px; word-wrap: break-word;}";
            html += "strong { color: #5aabff }";
            html += "strong.me { color: #999999; }";
            html += "span { position: absolute; color: #b4b4b4; right: 2px; }";
            html += "</style>";
            chatControl.DocumentText = html;
            chatControl.Tag = true;
        }

        /// <summary>
        /// about:blank must pass, because loading DocumentText navigates to it. Every other
        /// navigation, such as clicking a link, is cancelled. http and https links open in the
        /// default browser through Process.Start; other schemes are dropped.
        /// </summary>
        private void chatControl_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            string target = e.Url.ToString();
            if (!target.Equals("about:blank"))
            {
                e.Cancel = true;
                if (e.Url.Scheme == Uri.UriSchemeHttp || e.Url.Scheme == Uri.UriSchemeHttps)
                    Process.Start(target);
            }
        }

        private void buttonMedia_Click(object sender, EventArgs e)
        {
            contextUpload.Show(Cursor.Position);
        }

        /// <summary>
        /// CurrentUser is copied at the start, so the finished upload goes to the contact chosen
        /// here even if the selection changes meanwhile. The item's Tag ("image", "video" or
        /// "audio") picks the file dialog and the media type.
        /// </summary>
        private void contextUpload_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            Contact contact = CurrentUser;
            if (contact == null) return;

            contextUpload.Close();

            OpenFileDialog dialog = null;
            String type = (String)e.ClickedItem.Tag;
            if (type.Equals("image"))
                dialog = openImage;
            if (type.Equals("video"))
                dialog = openVideo;
            if (type.Equals("audio"))
                dialog = openAudio;

            DialogResult result = dialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                // file stream
                FileStream file = new FileStream(dialog.FileName, FileMode.Open, FileAccess.Read);
                string name = Path.GetFileName(file.Name);
                long len = file.Length;

                BackgroundWorker worker = new BackgroundWorker();
                FormUpload uploadDialog = new FormUpload();

                // The worker is created on the UI thread, so ProgressChanged and
                // RunWorkerCompleted run there and may touch the dialog and the chat directly.
                worker.ProgressChanged += new ProgressChangedEventHandler(delegate (Object o, ProgressChangedEventArgs ev)
                {
                    uploadDialog.SetProgress(ev.ProgressPercentage);
                });
                worker.DoWork += new DoWorkEventHandler(delegate (Object o, DoWorkEventArgs ev)
                {
                    // upload to server
                    var Media = new WAMedia();
                    Media.FileProgress += new EventHandler<Hammock.FileProgressEventArgs>(delegate (Object target, Hammock.FileProgressEventArgs args)
                    {
                        // Multiplying before dividing keeps integer division from rounding every
                        // value below the total to 0. For example, 512000 * 100 / 2048000 gives
                        // 25.
                        worker.ReportProgress((int)(args.BytesWritten * 100 / args.TotalBytes));
                    });

                    ev.Result = Media.UploadMedia(file);
                });
                worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(delegate (Object o, RunWorkerCompletedEventArgs ev)
                {
                    // The media URL comes back as the worker's result. An error, or a non-string
                    // result, gives null, and then nothing is sent.
                    string web = ev.Error == null ? ev.Result as String : null;
                    if (web != null)
                    {
                        double timestamp = Math.Truncate(Utilities.GetTimestamp());
                        // The message carries the type tag, the returned URL, the file name and
                        // the byte length.
                        wa.SendMediaMessage(contact.Number, contact.Server, type, web, name, len);

                        var Message = new WAMessage()
                        {
                            Body = web,
                            From = Account.Number,
                            Author = Account.Number,
                            Timestamp = Convert.ToString(timestamp)
                        };
                        contact.Log.Add(Message); // add it to log as well
                        // The message is always added to the log, but it is shown only if that
                        // chat is still open.
                        if (CurrentUser != null && CurrentUser.IsSame(contact))
                            AppendMessage(Properties.Resources.Me, Message);
                    }

                    file.Close();
                    uploadDialog.Close();
                });

                worker.WorkerSupportsCancellation = true;
                worker.WorkerReportsProgress = true;
                worker.RunWorkerAsync();

                uploadDialog.FormClosed += new FormClosedEventHandler(delegate (Object a, FormClosedEventArgs ev)
                {
                    worker.CancelAsync();
                });
                // ShowDialog blocks until RunWorkerCompleted closes the dialog. Closing the dialog
                // early requests cancellation.
                uploadDialog.ShowDialog();
            }
        }

        /// <summary>
        /// Runs every 300000 ms (5 min). It skips while a fetch is still running, because
        /// RunWorkerAsync throws on a busy worker.
        /// </summary>
        private void updateTimer_Tick(object sender, EventArgs e)
        {
            if (!updateWorker.IsBusy)
                updateWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Runs on a worker thread. Invoke copies the numbers on the UI thread and waits for it,
        /// then the status lookup runs off the UI thread.
        /// </summary>
        private void updateWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            List<String> numbers = new List<String>();
            // The list belongs to the UI thread, where messages add contacts to it.
            Invoke((Action)(() =>
            {
                foreach (Contact c in Contacts)
                    numbers.Add(c.Number);
            }));
            e.Result = WAContacts.GetContacts(Account.Prefix, Account.Number, numbers);
        }

        /// <summary>
        /// Runs on the UI thread. Only status is copied, and only for numbers still in the list.
        /// </summary>
        private void updateWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            List<Contact> contacts = e.Error == null ? e.Result as List<Contact> : null;
            if (contacts == null) return;

            Contact c;
            foreach (Contact contact in contacts)
            {
                c = GetContact(contact.Number);
                if (c != null)
                {
                    c.Status = contact.Status;
                    UpdateStatus(c);
                }
            }
        }

        /// <summary>
        /// Sends a query about the open contact. It is called every 30 s while a chat is open, and
        /// once right after selection.
        /// </summary>
        private void timerSeen_Tick(object sender, EventArgs e)
        {
            if (CurrentUser == null) return;
            wa.SendIq(CurrentUser.Number, CurrentUser.Server);
        }

        /// <summary>
        /// Each click toggles the picker. Bringing it to the front keeps it above the chat
        /// controls.
        /// </summary>
        private void buttonEmoji_Click(object sender, EventArgs e)
        {
            EmojiBox.Visible = !EmojiBox.Visible;
            if (EmojiBox.Visible)
                EmojiBox.BringToFront();
        }

        /// <summary>
        /// Writes the whole browser document, including the injected style block, in
        /// Wassapi.Encoding.
        /// </summary>
        private void saveCurrentLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (CurrentUser == null)
            {
                MessageBox.Show(Properties.Resources.ErrorSelected, Properties.Resources.Error,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            DialogResult result = saveLog.ShowDialog();
            if (result == DialogResult.OK)
                File.WriteAllText(saveLog.FileName, chatControl.Document.Body.Parent.OuterHtml, Wassapi.Encoding);
        }

        /// <summary>
        /// Clears the open contact's log in memory and redraws the now empty chat.
        /// </summary>
        private void deleteCurrentLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (CurrentUser == null)
            {
                MessageBox.Show(Properties.Resources.ErrorSelected, Properties.Resources.Error,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            DialogResult response = MessageBox.Show(string.Format(Properties.Resources.DeleteCurrentLog, CurrentUser.Name),
                    Properties.Resources.DeleteLog, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (response == DialogResult.Yes)
            {
                CurrentUser.Log.Clear();
                RefreshLog();
            }
        }

        private void deleteAllLogsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // With no contacts there is nothing to clear, so no prompt is shown.
            if (Contacts.Count == 0) return;

            DialogResult response = MessageBox.Show(Properties.Resources.DeleteAllLogs,
                    Properties.Resources.DeleteLogs, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (response == DialogResult.Yes)
            {
                foreach (Contact c in Contacts)
                    c.Log.Clear();
                // Every log is cleared, but only the open chat is redrawn; RefreshLog returns at
                // once if none is open.
                RefreshLog();
            }
        }
    }
}
