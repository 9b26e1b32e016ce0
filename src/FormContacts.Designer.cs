namespace Wassapp
{
    partial class FormContacts
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormContacts));
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            this.splitContainerControl = new DevExpress.XtraEditors.SplitContainerControl();
            this.labelContacts = new System.Windows.Forms.Label();
            this.buttonImport = new System.Windows.Forms.Button();
            this.buttonAddContact = new System.Windows.Forms.Button();
            this.listContacts = new DevExpress.XtraEditors.ImageListBoxControl();
            this.contextContacts = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.editContactToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeContactToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageContacts = new System.Windows.Forms.ImageList(this.components);
            this.buttonEmoji = new System.Windows.Forms.Button();
            this.labelStatus = new System.Windows.Forms.Label();
            this.labelWindow = new System.Windows.Forms.Label();
            this.buttonMedia = new System.Windows.Forms.Button();
            this.chatControl = new System.Windows.Forms.WebBrowser();
            this.labelComposing = new DevExpress.XtraEditors.LabelControl();
            this.textMessage = new DevExpress.XtraEditors.ButtonEdit();
            this.contextImport = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripGoogle = new System.Windows.Forms.ToolStripMenuItem();
            this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextTray = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.openWassappToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeWassappToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.wassappToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.signOutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.utilitiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveCurrentLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteCurrentLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteAllLogsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.timerTyping = new System.Windows.Forms.Timer(this.components);
            this.webAds = new System.Windows.Forms.WebBrowser();
            this.contextUpload = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.imageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.videoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.audioToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openImage = new System.Windows.Forms.OpenFileDialog();
            this.openVideo = new System.Windows.Forms.OpenFileDialog();
            this.openAudio = new System.Windows.Forms.OpenFileDialog();
            this.updateWorker = new System.ComponentModel.BackgroundWorker();
            this.updateTimer = new System.Windows.Forms.Timer(this.components);
            this.timerSeen = new System.Windows.Forms.Timer(this.components);
            this.saveLog = new System.Windows.Forms.SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl)).BeginInit();
            this.splitContainerControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listContacts)).BeginInit();
            this.contextContacts.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textMessage.Properties)).BeginInit();
            this.contextImport.SuspendLayout();
            this.contextTray.SuspendLayout();
            this.menuStrip.SuspendLayout();
            this.contextUpload.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainerControl
            // 
            resources.ApplyResources(this.splitContainerControl, "splitContainerControl");
            this.splitContainerControl.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("splitContainerControl.Appearance.BackColor")));
            this.splitContainerControl.Appearance.BorderColor = ((System.Drawing.Color)(resources.GetObject("splitContainerControl.Appearance.BorderColor")));
            this.splitContainerControl.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("splitContainerControl.Appearance.GradientMode")));
            this.splitContainerControl.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("splitContainerControl.Appearance.Image")));
            this.splitContainerControl.Appearance.Options.UseBackColor = true;
            this.splitContainerControl.Appearance.Options.UseBorderColor = true;
            this.splitContainerControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.splitContainerControl.Name = "splitContainerControl";
            resources.ApplyResources(this.splitContainerControl.Panel1, "splitContainerControl.Panel1");
            this.splitContainerControl.Panel1.Controls.Add(this.labelContacts);
            this.splitContainerControl.Panel1.Controls.Add(this.buttonImport);
            this.splitContainerControl.Panel1.Controls.Add(this.buttonAddContact);
            this.splitContainerControl.Panel1.Controls.Add(this.listContacts);
            resources.ApplyResources(this.splitContainerControl.Panel2, "splitContainerControl.Panel2");
            this.splitContainerControl.Panel2.Controls.Add(this.buttonEmoji);
            this.splitContainerControl.Panel2.Controls.Add(this.labelStatus);
            this.splitContainerControl.Panel2.Controls.Add(this.labelWindow);
            this.splitContainerControl.Panel2.Controls.Add(this.buttonMedia);
            this.splitContainerControl.Panel2.Controls.Add(this.chatControl);
            this.splitContainerControl.Panel2.Controls.Add(this.labelComposing);
            this.splitContainerControl.Panel2.Controls.Add(this.textMessage);
            this.splitContainerControl.SplitterPosition = 203;
            // 
            // labelContacts
            // 
            resources.ApplyResources(this.labelContacts, "labelContacts");
            this.labelContacts.Name = "labelContacts";
            // 
            // buttonImport
            // 
            resources.ApplyResources(this.buttonImport, "buttonImport");
            this.buttonImport.BackColor = System.Drawing.Color.White;
            this.buttonImport.FlatAppearance.BorderColor = System.Drawing.SystemColors.ActiveBorder;
            this.buttonImport.Name = "buttonImport";
            this.buttonImport.UseVisualStyleBackColor = false;
            this.buttonImport.Click += new System.EventHandler(this.buttonImport_Click);
            // 
            // buttonAddContact
            // 
            resources.ApplyResources(this.buttonAddContact, "buttonAddContact");
            this.buttonAddContact.BackColor = System.Drawing.Color.White;
            this.buttonAddContact.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.buttonAddContact.Name = "buttonAddContact";
            this.buttonAddContact.UseVisualStyleBackColor = false;
            this.buttonAddContact.Click += new System.EventHandler(this.buttonAddContact_Click);
            // 
            // listContacts
            // 
            resources.ApplyResources(this.listContacts, "listContacts");
            this.listContacts.Appearance.BorderColor = ((System.Drawing.Color)(resources.GetObject("listContacts.Appearance.BorderColor")));
            this.listContacts.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("listContacts.Appearance.Font")));
            this.listContacts.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("listContacts.Appearance.GradientMode")));
            this.listContacts.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("listContacts.Appearance.Image")));
            this.listContacts.Appearance.Options.UseBorderColor = true;
            this.listContacts.Appearance.Options.UseFont = true;
            this.listContacts.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.listContacts.ContextMenuStrip = this.contextContacts;
            this.listContacts.ImageList = this.imageContacts;
            this.listContacts.Name = "listContacts";
            this.listContacts.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            this.listContacts.SelectedValueChanged += new System.EventHandler(this.listContacts_SelectedValueChanged);
            // 
            // contextContacts
            // 
            resources.ApplyResources(this.contextContacts, "contextContacts");
            this.contextContacts.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editContactToolStripMenuItem,
            this.removeContactToolStripMenuItem});
            this.contextContacts.Name = "contextContacts";
            this.contextContacts.Opening += new System.ComponentModel.CancelEventHandler(this.contextContacts_Opening);
            // 
            // editContactToolStripMenuItem
            // 
            resources.ApplyResources(this.editContactToolStripMenuItem, "editContactToolStripMenuItem");
            this.editContactToolStripMenuItem.Name = "editContactToolStripMenuItem";
            this.editContactToolStripMenuItem.Click += new System.EventHandler(this.editContactToolStripMenuItem_Click);
            // 
            // removeContactToolStripMenuItem
            // 
            resources.ApplyResources(this.removeContactToolStripMenuItem, "removeContactToolStripMenuItem");
            this.removeContactToolStripMenuItem.Name = "removeContactToolStripMenuItem";
            this.removeContactToolStripMenuItem.Click += new System.EventHandler(this.removeContactToolStripMenuItem_Click);
            // 
            // imageContacts
            // 
            this.imageContacts.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageContacts.ImageStream")));
            this.imageContacts.TransparentColor = System.Drawing.Color.Transparent;
            this.imageContacts.Images.SetKeyName(0, "dot.png");
            // 
            // buttonEmoji
            // 
            resources.ApplyResources(this.buttonEmoji, "buttonEmoji");
            this.buttonEmoji.BackColor = System.Drawing.Color.White;
            this.buttonEmoji.FlatAppearance.BorderColor = System.Drawing.SystemColors.ActiveBorder;
            this.buttonEmoji.Image = global::Wassapp.Properties.Resources.emoticon;
            this.buttonEmoji.Name = "buttonEmoji";
            this.buttonEmoji.UseVisualStyleBackColor = false;
            this.buttonEmoji.Click += new System.EventHandler(this.buttonEmoji_Click);
            // 
            // labelStatus
            // 
            resources.ApplyResources(this.labelStatus, "labelStatus");
            this.labelStatus.AutoEllipsis = true;
            this.labelStatus.Name = "labelStatus";
            // 
            // labelWindow
            // 
            resources.ApplyResources(this.labelWindow, "labelWindow");
            this.labelWindow.Name = "labelWindow";
            // 
            // buttonMedia
            // 
            resources.ApplyResources(this.buttonMedia, "buttonMedia");
            this.buttonMedia.BackColor = System.Drawing.Color.White;
            this.buttonMedia.FlatAppearance.BorderColor = System.Drawing.SystemColors.ActiveBorder;
            this.buttonMedia.Image = global::Wassapp.Properties.Resources.attach;
            this.buttonMedia.Name = "buttonMedia";
            this.buttonMedia.UseVisualStyleBackColor = false;
            this.buttonMedia.Click += new System.EventHandler(this.buttonMedia_Click);
            // 
            // chatControl
            // 
            resources.ApplyResources(this.chatControl, "chatControl");
            this.chatControl.AllowWebBrowserDrop = false;
            this.chatControl.IsWebBrowserContextMenuEnabled = false;
            this.chatControl.Name = "chatControl";
            this.chatControl.ScriptErrorsSuppressed = true;
            this.chatControl.Url = new System.Uri("about:blank", System.UriKind.Absolute);
            this.chatControl.WebBrowserShortcutsEnabled = false;
            this.chatControl.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.chatControl_DocumentCompleted);
            this.chatControl.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.chatControl_Navigating);
            // 
            // labelComposing
            // 
            resources.ApplyResources(this.labelComposing, "labelComposing");
            this.labelComposing.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("labelComposing.Appearance.BackColor")));
            this.labelComposing.Appearance.DisabledImage = ((System.Drawing.Image)(resources.GetObject("labelComposing.Appearance.DisabledImage")));
            this.labelComposing.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelComposing.Appearance.Font")));
            this.labelComposing.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("labelComposing.Appearance.GradientMode")));
            this.labelComposing.Appearance.HoverImage = ((System.Drawing.Image)(resources.GetObject("labelComposing.Appearance.HoverImage")));
            this.labelComposing.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("labelComposing.Appearance.Image")));
            this.labelComposing.Appearance.PressedImage = ((System.Drawing.Image)(resources.GetObject("labelComposing.Appearance.PressedImage")));
            this.labelComposing.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelComposing.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.labelComposing.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.labelComposing.Name = "labelComposing";
            // 
            // textMessage
            // 
            resources.ApplyResources(this.textMessage, "textMessage");
            this.textMessage.Name = "textMessage";
            this.textMessage.Properties.AccessibleDescription = resources.GetString("textMessage.Properties.AccessibleDescription");
            this.textMessage.Properties.AccessibleName = resources.GetString("textMessage.Properties.AccessibleName");
            this.textMessage.Properties.Appearance.BorderColor = ((System.Drawing.Color)(resources.GetObject("textMessage.Properties.Appearance.BorderColor")));
            this.textMessage.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("textMessage.Properties.Appearance.Font")));
            this.textMessage.Properties.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("textMessage.Properties.Appearance.GradientMode")));
            this.textMessage.Properties.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("textMessage.Properties.Appearance.Image")));
            this.textMessage.Properties.Appearance.Options.UseBorderColor = true;
            this.textMessage.Properties.Appearance.Options.UseFont = true;
            this.textMessage.Properties.AutoHeight = ((bool)(resources.GetObject("textMessage.Properties.AutoHeight")));
            this.textMessage.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            resources.ApplyResources(serializableAppearanceObject1, "serializableAppearanceObject1");
            this.textMessage.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("textMessage.Properties.Buttons"))), resources.GetString("textMessage.Properties.Buttons1"), ((int)(resources.GetObject("textMessage.Properties.Buttons2"))), ((bool)(resources.GetObject("textMessage.Properties.Buttons3"))), ((bool)(resources.GetObject("textMessage.Properties.Buttons4"))), ((bool)(resources.GetObject("textMessage.Properties.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("textMessage.Properties.Buttons6"))), ((System.Drawing.Image)(resources.GetObject("textMessage.Properties.Buttons7"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, resources.GetString("textMessage.Properties.Buttons8"), resources.GetObject("textMessage.Properties.Buttons9"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("textMessage.Properties.Buttons10"))), ((bool)(resources.GetObject("textMessage.Properties.Buttons11"))))});
            this.textMessage.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("textMessage.Properties.Mask.AutoComplete")));
            this.textMessage.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("textMessage.Properties.Mask.BeepOnError")));
            this.textMessage.Properties.Mask.EditMask = resources.GetString("textMessage.Properties.Mask.EditMask");
            this.textMessage.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("textMessage.Properties.Mask.IgnoreMaskBlank")));
            this.textMessage.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("textMessage.Properties.Mask.MaskType")));
            this.textMessage.Properties.Mask.PlaceHolder = ((char)(resources.GetObject("textMessage.Properties.Mask.PlaceHolder")));
            this.textMessage.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("textMessage.Properties.Mask.SaveLiteral")));
            this.textMessage.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("textMessage.Properties.Mask.ShowPlaceHolders")));
            this.textMessage.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("textMessage.Properties.Mask.UseMaskAsDisplayFormat")));
            this.textMessage.Properties.NullValuePrompt = resources.GetString("textMessage.Properties.NullValuePrompt");
            this.textMessage.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("textMessage.Properties.NullValuePromptShowForEmptyValue")));
            this.textMessage.Properties.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.textMessage_Properties_ButtonClick);
            this.textMessage.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textMessage_KeyDown);
            this.textMessage.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textMessage_KeyPress);
            this.textMessage.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textMessage_KeyUp);
            // 
            // contextImport
            // 
            resources.ApplyResources(this.contextImport, "contextImport");
            this.contextImport.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripGoogle});
            this.contextImport.Name = "contextImport";
            this.contextImport.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.contextImport.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextImport_ItemClicked);
            // 
            // toolStripGoogle
            // 
            resources.ApplyResources(this.toolStripGoogle, "toolStripGoogle");
            this.toolStripGoogle.Name = "toolStripGoogle";
            // 
            // notifyIcon
            // 
            resources.ApplyResources(this.notifyIcon, "notifyIcon");
            this.notifyIcon.ContextMenuStrip = this.contextTray;
            this.notifyIcon.BalloonTipClicked += new System.EventHandler(this.notifyIcon_BalloonTipClicked);
            this.notifyIcon.MouseClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon_Click);
            // 
            // contextTray
            // 
            resources.ApplyResources(this.contextTray, "contextTray");
            this.contextTray.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openWassappToolStripMenuItem,
            this.closeWassappToolStripMenuItem});
            this.contextTray.Name = "contextTray";
            // 
            // openWassappToolStripMenuItem
            // 
            resources.ApplyResources(this.openWassappToolStripMenuItem, "openWassappToolStripMenuItem");
            this.openWassappToolStripMenuItem.Name = "openWassappToolStripMenuItem";
            this.openWassappToolStripMenuItem.Click += new System.EventHandler(this.openWassappToolStripMenuItem_Click);
            // 
            // closeWassappToolStripMenuItem
            // 
            resources.ApplyResources(this.closeWassappToolStripMenuItem, "closeWassappToolStripMenuItem");
            this.closeWassappToolStripMenuItem.Name = "closeWassappToolStripMenuItem";
            this.closeWassappToolStripMenuItem.Click += new System.EventHandler(this.closeWassappToolStripMenuItem_Click);
            // 
            // wassappToolStripMenuItem
            // 
            resources.ApplyResources(this.wassappToolStripMenuItem, "wassappToolStripMenuItem");
            this.wassappToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.signOutToolStripMenuItem,
            this.closeToolStripMenuItem});
            this.wassappToolStripMenuItem.Name = "wassappToolStripMenuItem";
            // 
            // signOutToolStripMenuItem
            // 
            resources.ApplyResources(this.signOutToolStripMenuItem, "signOutToolStripMenuItem");
            this.signOutToolStripMenuItem.Name = "signOutToolStripMenuItem";
            this.signOutToolStripMenuItem.Click += new System.EventHandler(this.signOutToolStripMenuItem_Click);
            // 
            // closeToolStripMenuItem
            // 
            resources.ApplyResources(this.closeToolStripMenuItem, "closeToolStripMenuItem");
            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            this.closeToolStripMenuItem.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
            // 
            // menuStrip
            // 
            resources.ApplyResources(this.menuStrip, "menuStrip");
            this.menuStrip.BackColor = System.Drawing.SystemColors.Control;
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.wassappToolStripMenuItem,
            this.utilitiesToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            // 
            // utilitiesToolStripMenuItem
            // 
            resources.ApplyResources(this.utilitiesToolStripMenuItem, "utilitiesToolStripMenuItem");
            this.utilitiesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveCurrentLogToolStripMenuItem,
            this.deleteCurrentLogToolStripMenuItem,
            this.deleteAllLogsToolStripMenuItem});
            this.utilitiesToolStripMenuItem.Name = "utilitiesToolStripMenuItem";
            // 
            // saveCurrentLogToolStripMenuItem
            // 
            resources.ApplyResources(this.saveCurrentLogToolStripMenuItem, "saveCurrentLogToolStripMenuItem");
            this.saveCurrentLogToolStripMenuItem.Name = "saveCurrentLogToolStripMenuItem";
            this.saveCurrentLogToolStripMenuItem.Click += new System.EventHandler(this.saveCurrentLogToolStripMenuItem_Click);
            // 
            // deleteCurrentLogToolStripMenuItem
            // 
            resources.ApplyResources(this.deleteCurrentLogToolStripMenuItem, "deleteCurrentLogToolStripMenuItem");
            this.deleteCurrentLogToolStripMenuItem.Name = "deleteCurrentLogToolStripMenuItem";
            this.deleteCurrentLogToolStripMenuItem.Click += new System.EventHandler(this.deleteCurrentLogToolStripMenuItem_Click);
            // 
            // deleteAllLogsToolStripMenuItem
            // 
            resources.ApplyResources(this.deleteAllLogsToolStripMenuItem, "deleteAllLogsToolStripMenuItem");
            this.deleteAllLogsToolStripMenuItem.Name = "deleteAllLogsToolStripMenuItem";
            this.deleteAllLogsToolStripMenuItem.Click += new System.EventHandler(this.deleteAllLogsToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            // 
            // aboutToolStripMenuItem
            // 
            resources.ApplyResources(this.aboutToolStripMenuItem, "aboutToolStripMenuItem");
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // timerTyping
            // 
            this.timerTyping.Enabled = true;
            this.timerTyping.Interval = 3000;
            this.timerTyping.Tick += new System.EventHandler(this.timerTyping_Tick);
            // 
            // webAds
            // 
            resources.ApplyResources(this.webAds, "webAds");
            this.webAds.AllowWebBrowserDrop = false;
            this.webAds.IsWebBrowserContextMenuEnabled = false;
            this.webAds.Name = "webAds";
            this.webAds.ScriptErrorsSuppressed = true;
            this.webAds.ScrollBarsEnabled = false;
            this.webAds.Url = new System.Uri("http://studio.example/apps/wassapp/adpage.html", System.UriKind.Absolute);
            this.webAds.WebBrowserShortcutsEnabled = false;
            this.webAds.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webAds_DocumentCompleted);
            // 
            // contextUpload
            // 
            resources.ApplyResources(this.contextUpload, "contextUpload");
            this.contextUpload.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.imageToolStripMenuItem,
            this.videoToolStripMenuItem,
            this.audioToolStripMenuItem});
            this.contextUpload.Name = "contextUpload";
            this.contextUpload.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextUpload_ItemClicked);
            // 
            // imageToolStripMenuItem
            // 
            resources.ApplyResources(this.imageToolStripMenuItem, "imageToolStripMenuItem");
            this.imageToolStripMenuItem.Name = "imageToolStripMenuItem";
            this.imageToolStripMenuItem.Tag = "image";
            // 
            // videoToolStripMenuItem
            // 
            resources.ApplyResources(this.videoToolStripMenuItem, "videoToolStripMenuItem");
            this.videoToolStripMenuItem.Name = "videoToolStripMenuItem";
            this.videoToolStripMenuItem.Tag = "video";
            // 
            // audioToolStripMenuItem
            // 
            resources.ApplyResources(this.audioToolStripMenuItem, "audioToolStripMenuItem");
            this.audioToolStripMenuItem.Name = "audioToolStripMenuItem";
            this.audioToolStripMenuItem.Tag = "audio";
            // 
            // openImage
            // 
            resources.ApplyResources(this.openImage, "openImage");
            // 
            // openVideo
            // 
            resources.ApplyResources(this.openVideo, "openVideo");
            // 
            // openAudio
            // 
            resources.ApplyResources(this.openAudio, "openAudio");
            // 
            // updateWorker
            // 
            this.updateWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.updateWorker_DoWork);
            this.updateWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.updateWorker_RunWorkerCompleted);
            // 
            // updateTimer
            // 
            this.updateTimer.Enabled = true;
            this.updateTimer.Interval = 300000;
            this.updateTimer.Tick += new System.EventHandler(this.updateTimer_Tick);
            // 
            // timerSeen
            // 
            this.timerSeen.Interval = 30000;
            this.timerSeen.Tick += new System.EventHandler(this.timerSeen_Tick);
            // 
            // saveLog
            // 
            resources.ApplyResources(this.saveLog, "saveLog");
            // 
            // FormContacts
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.webAds);
            this.Controls.Add(this.menuStrip);
            this.Controls.Add(this.splitContainerControl);
            this.Name = "FormContacts";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormContacts_FormClosing);
            this.Load += new System.EventHandler(this.FormContacts_Load);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl)).EndInit();
            this.splitContainerControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.listContacts)).EndInit();
            this.contextContacts.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.textMessage.Properties)).EndInit();
            this.contextImport.ResumeLayout(false);
            this.contextTray.ResumeLayout(false);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.contextUpload.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl;
        private System.Windows.Forms.ContextMenuStrip contextImport;
        private System.Windows.Forms.ToolStripMenuItem toolStripGoogle;
        private System.Windows.Forms.NotifyIcon notifyIcon;
        private System.Windows.Forms.ToolStripMenuItem wassappToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem signOutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;
        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ContextMenuStrip contextContacts;
        private System.Windows.Forms.ToolStripMenuItem removeContactToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editContactToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.Timer timerTyping;
        private System.Windows.Forms.WebBrowser webAds;
        private System.Windows.Forms.ContextMenuStrip contextTray;
        private System.Windows.Forms.ToolStripMenuItem openWassappToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeWassappToolStripMenuItem;
        private System.Windows.Forms.ImageList imageContacts;
        private System.Windows.Forms.ContextMenuStrip contextUpload;
        private System.Windows.Forms.ToolStripMenuItem imageToolStripMenuItem;
        private System.Windows.Forms.OpenFileDialog openImage;
        private System.Windows.Forms.ToolStripMenuItem videoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem audioToolStripMenuItem;
        private System.Windows.Forms.OpenFileDialog openVideo;
        private System.Windows.Forms.OpenFileDialog openAudio;
        private System.Windows.Forms.Label labelContacts;
        private System.Windows.Forms.Button buttonImport;
        private System.Windows.Forms.Button buttonAddContact;
        private DevExpress.XtraEditors.ImageListBoxControl listContacts;
        private System.Windows.Forms.Label labelWindow;
        private DevExpress.XtraEditors.LabelControl labelComposing;
        private DevExpress.XtraEditors.ButtonEdit textMessage;
        private System.ComponentModel.BackgroundWorker updateWorker;
        private System.Windows.Forms.Timer updateTimer;
        private System.Windows.Forms.Label labelStatus;
        private System.Windows.Forms.Timer timerSeen;
        private System.Windows.Forms.WebBrowser chatControl;
        private System.Windows.Forms.ToolStripMenuItem utilitiesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveCurrentLogToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteAllLogsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteCurrentLogToolStripMenuItem;
        private System.Windows.Forms.SaveFileDialog saveLog;
        private System.Windows.Forms.Button buttonEmoji;
        private System.Windows.Forms.Button buttonMedia;
    }
}
