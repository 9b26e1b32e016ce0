/*
 * Login window. It fills the country list, restores a saved encrypted account and, when auto-login
 * was saved, runs the login click on Load. A click checks the number and platform, locks the
 * inputs and hands an Account to a BackgroundWorker. The worker connects, derives the password
 * bytes for the chosen platform and calls WALogin.Login. Completion runs on the UI thread. On
 * success it saves or deletes the account file, opens FormContacts and hides itself; on failure it
 * shows a message. In both cases it re-enables the inputs and resets the progress bar.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Security.Cryptography;
using System.IO;
using System.Xml.Serialization;
using System.Text.RegularExpressions;
using System.Drawing;

using AppLimit.NetSparkle;

namespace Wassapp
{
  public class FormLogin : Form
  {
    /// <summary>
    /// Resolved once, when the class is first used, which also creates the data folder. SaveLogin,
    /// LoadLogin and WorkerEnd all share this path.
    /// </summary>
    static string AccountFile = AppData.GetPath("account.xml");

    private IContainer components = null;
    private Button buttonLogin;
    private BackgroundWorker backgroundWorker;
    private DevExpress.XtraEditors.CheckEdit checkSave;
    private DevExpress.XtraEditors.ProgressBarControl progressBar;
    private PictureBox pictureLogo;
    private Button buttonRegister;
    private DevExpress.XtraEditors.PanelControl panel;
    private RadioButton radioNew;
    private RadioButton radioOld;
    private TextBox textPrefix;
    private Label labelWhat;
    private Label labelCountry;
    private ComboBox comboCountry;
    private MaskedTextBox textPassword;
    private TextBox textNumber;
    private Label labelPassword;
    private Label labelNumber;
    private DevExpress.XtraEditors.CheckEdit checkAuto;

    /// <summary>
    /// This order is the search order for GetPlatform and SetPlatform. Each radio's Tag holds the
    /// platform string stored in Account.
    /// </summary>
    RadioButton[] radioList;
    Sparkle sparkle;
 
    public FormLogin()
    {
      InitializeComponent();

      sparkle = new Sparkle("http://updates.example/apps/wassapp/versioninfo.xml");
      sparkle.ApplicationWindowIcon = this.Icon;
      sparkle.ApplicationIcon = Properties.Resources.icon_logo;
      sparkle.HideReleaseNotes = true;
      sparkle.StartLoop(true);

      backgroundWorker.DoWork += new DoWorkEventHandler(WorkerRun);
      backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(WorkerEnd);
      
      // textPrefix is filled from the selected country through comboCountry_SelectedIndexChanged,
      // so it follows this selection.
      comboCountry.DataSource = CountryCode.GetCountries();
      comboCountry.SelectedIndex = 0;

      radioList = new RadioButton[] { radioOld, radioNew };

      // Must run after radioList is built, because SetPlatform searches it.
      LoadLogin();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();

      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      var resources = new ComponentResourceManager(typeof(FormLogin));
      this.buttonLogin = new Button();
      this.backgroundWorker = new BackgroundWorker();
      this.checkSave = new DevExpress.XtraEditors.CheckEdit();
      this.progressBar = new DevExpress.XtraEditors.ProgressBarControl();
      this.pictureLogo = new PictureBox();
      this.buttonRegister = new Button();
      this.panel = new DevExpress.XtraEditors.PanelControl();
      this.radioNew = new RadioButton();
      this.radioOld = new RadioButton();
      this.textPrefix = new TextBox();
      this.labelWhat = new Label();
      this.labelCountry = new Label();
      this.comboCountry = new ComboBox();
      this.textPassword = new MaskedTextBox();
      this.textNumber = new TextBox();
      this.labelPassword = new Label();
      this.labelNumber = new Label();
      this.checkAuto = new DevExpress.XtraEditors.CheckEdit();
      ((ISupportInitialize)(this.checkSave.Properties)).BeginInit();
      ((ISupportInitialize)(this.progressBar.Properties)).BeginInit();
      ((ISupportInitialize)(this.pictureLogo)).BeginInit();
      ((ISupportInitialize)(this.panel)).BeginInit();
      this.panel.SuspendLayout();
      ((ISupportInitialize)(this.checkAuto.Properties)).BeginInit();
      this.SuspendLayout();

      resources.ApplyResources(this.buttonLogin, "buttonLogin");
      this.buttonLogin.Name = "buttonLogin";
      this.buttonLogin.UseVisualStyleBackColor = true;
      this.buttonLogin.Click += new EventHandler(this.buttonLogin_Click);

      resources.ApplyResources(this.checkSave, "checkSave");
      this.checkSave.Name = "checkSave";
      this.checkSave.Properties.AccessibleDescription = resources.GetString("checkSave.Properties.AccessibleDescription");
      this.checkSave.Properties.AccessibleName = resources.GetString("checkSave.Properties.AccessibleName");
      this.checkSave.Properties.Appearance.Font = (Font)resources.GetObject("checkSave.Properties.Appearance.Font");
      this.checkSave.Properties.Appearance.GradientMode = (System.Drawing.Drawing2D.LinearGradientMode)resources.GetObject("checkSave.Properties.Appearance.GradientMode");
      this.checkSave.Properties.Appearance.Image = (Image)resources.GetObject("checkSave.Properties.Appearance.Image");
      this.checkSave.Properties.Appearance.Options.UseFont = true;
      this.checkSave.Properties.AutoHeight = (bool)resources.GetObject("checkSave.Properties.AutoHeight");
      this.checkSave.Properties.Caption = resources.GetString("checkSave.Properties.Caption");
      this.checkSave.Properties.DisplayValueChecked = resources.GetString("checkSave.Properties.DisplayValueChecked");
      this.checkSave.Properties.DisplayValueGrayed = resources.GetString("checkSave.Properties.DisplayValueGrayed");
      this.checkSave.Properties.DisplayValueUnchecked = resources.GetString("checkSave.Properties.DisplayValueUnchecked");

      resources.ApplyResources(this.progressBar, "progressBar");
      this.progressBar.Name = "progressBar";
      this.progressBar.Properties.AccessibleDescription = resources.GetString("progressBar.Properties.AccessibleDescription");
      this.progressBar.Properties.AccessibleName = resources.GetString("progressBar.Properties.AccessibleName");
      this.progressBar.Properties.Appearance.GradientMode = (System.Drawing.Drawing2D.LinearGradientMode)resources.GetObject("progressBar.Properties.Appearance.GradientMode");
      this.progressBar.Properties.Appearance.Image = (Image)resources.GetObject("progressBar.Properties.Appearance.Image");
      this.progressBar.Properties.AppearanceDisabled.GradientMode = (System.Drawing.Drawing2D.LinearGradientMode)resources.GetObject("progressBar.Properties.AppearanceDisabled.GradientMode");
      this.progressBar.Properties.AppearanceDisabled.Image = (Image)resources.GetObject("progressBar.Properties.AppearanceDisabled.Image");
      this.progressBar.Properties.AppearanceFocused.GradientMode = (System.Drawing.Drawing2D.LinearGradientMode)resources.GetObject("progressBar.Properties.AppearanceFocused.GradientMode");
      this.progressBar.Properties.AppearanceFocused.Image = (Image)resources.GetObject("progressBar.Properties.AppearanceFocused.Image");
      this.progressBar.Properties.AppearanceReadOnly.GradientMode = (System.Drawing.Drawing2D.LinearGradientMode)resources.GetObject("progressBar.Properties.AppearanceReadOnly.GradientMode");
      this.progressBar.Properties.AppearanceReadOnly.Image = (Image)resources.GetObject("progressBar.Properties.AppearanceReadOnly.Image");
      this.progressBar.Properties.AutoHeight = (bool)resources.GetObject("progressBar.Properties.AutoHeight");
      this.progressBar.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Office2003;
      this.progressBar.Properties.LookAndFeel.SkinName = "Caramel";
      this.progressBar.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
      this.progressBar.Properties.PercentView = false;
      this.progressBar.Properties.ProgressViewStyle = DevExpress.XtraEditors.Controls.ProgressViewStyle.Broken;

      resources.ApplyResources(this.pictureLogo, "pictureLogo");
      this.pictureLogo.Image = Properties.Resources.logo;
      this.pictureLogo.Name = "pictureLogo";
      this.pictureLogo.TabStop = false;

      resources.ApplyResources(this.buttonRegister, "buttonRegister");
      this.buttonRegister.Name = "buttonRegister";
      this.buttonRegister.UseVisualStyleBackColor = true;
      this.buttonRegister.Click += new EventHandler(this.buttonRegister_Click);

      resources.ApplyResources(this.panel, "panel");
      this.panel.Controls.Add(this.radioNew);
      this.panel.Controls.Add(this.radioOld);
      this.panel.Controls.Add(this.textPrefix);
      this.panel.Controls.Add(this.labelWhat);
      this.panel.Controls.Add(this.labelCountry);
      this.panel.Controls.Add(this.comboCountry);
      this.panel.Controls.Add(this.textPassword);
      this.panel.Controls.Add(this.textNumber);
      this.panel.Controls.Add(this.labelPassword);
      this.panel.Controls.Add(this.labelNumber);
      this.panel.Name = "panel";

      resources.ApplyResources(this.radioNew, "radioNew");
      this.radioNew.Name = "radioNew";
      this.radioNew.TabStop = true;
      this.radioNew.Tag = "New";
      this.radioNew.UseVisualStyleBackColor = true;

      resources.ApplyResources(this.radioOld, "radioOld");
      this.radioOld.Name = "radioOld";
      this.radioOld.TabStop = true;
      this.radioOld.Tag = "Old";
      this.radioOld.UseVisualStyleBackColor = true;

      resources.ApplyResources(this.textPrefix, "textPrefix");
      this.textPrefix.Name = "textPrefix";
      this.textPrefix.ReadOnly = true;

      resources.ApplyResources(this.labelWhat, "labelWhat");
      this.labelWhat.Cursor = Cursors.Hand;
      this.labelWhat.ForeColor = Color.Blue;
      this.labelWhat.Name = "labelWhat";
      this.labelWhat.Click += new EventHandler(this.labelWhat_Click);

      resources.ApplyResources(this.labelCountry, "labelCountry");
      this.labelCountry.Name = "labelCountry";

      resources.ApplyResources(this.comboCountry, "comboCountry");
      this.comboCountry.DropDownStyle = ComboBoxStyle.DropDownList;
      this.comboCountry.FormattingEnabled = true;
      this.comboCountry.Name = "comboCountry";
      this.comboCountry.SelectedIndexChanged += new EventHandler(this.comboCountry_SelectedIndexChanged);

      resources.ApplyResources(this.textPassword, "textPassword");
      this.textPassword.Name = "textPassword";
      this.textPassword.PasswordChar = '*';

      resources.ApplyResources(this.textNumber, "textNumber");
      this.textNumber.Name = "textNumber";

      resources.ApplyResources(this.labelPassword, "labelPassword");
      this.labelPassword.Name = "labelPassword";

      resources.ApplyResources(this.labelNumber, "labelNumber");
      this.labelNumber.Name = "labelNumber";

      resources.ApplyResources(this.checkAuto, "checkAuto");
      this.checkAuto.Name = "checkAuto";
      this.checkAuto.Properties.AccessibleDescription = resources.GetString("checkAuto.Properties.AccessibleDescription");
      this.checkAuto.Properties.AccessibleName = resources.GetString("checkAuto.Properties.AccessibleName");
      this.checkAuto.Properties.Appearance.Font = (Font)resources.GetObject("checkAuto.Properties.Appearance.Font");
      this.checkAuto.Properties.Appearance.GradientMode = (System.Drawing.Drawing2D.LinearGradientMode)resources.GetObject("checkAuto.Properties.Appearance.GradientMode");
      this.checkAuto.Properties.Appearance.Image = (Image)resources.GetObject("checkAuto.Properties.Appearance.Image");
      this.checkAuto.Properties.Appearance.Options.UseFont = true;
      this.checkAuto.Properties.AutoHeight = (bool)resources.GetObject("checkAuto.Properties.AutoHeight");
      this.checkAuto.Properties.Caption = resources.GetString("checkAuto.Properties.Caption");
      this.checkAuto.Properties.DisplayValueChecked = resources.GetString("checkAuto.Properties.DisplayValueChecked");
      this.checkAuto.Properties.DisplayValueGrayed = resources.GetString("checkAuto.Properties.DisplayValueGrayed");
      this.checkAuto.Properties.DisplayValueUnchecked = resources.GetString("checkAuto.Properties.DisplayValueUnchecked");

      this.AcceptButton = this.buttonLogin;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this.checkAuto);
      this.Controls.Add(this.panel);
      this.Controls.Add(this.buttonRegister);
      this.Controls.Add(this.pictureLogo);
      this.Controls.Add(this.progressBar);
      this.Controls.Add(this.checkSave);
      this.Controls.Add(this.buttonLogin);
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.Name = "FormLogin";
      ((ISupportInitialize)(this.checkSave.Properties)).EndInit();
      ((ISupportInitialize)(this.progressBar.Properties)).EndInit();
      ((ISupportInitialize)(this.pictureLogo)).EndInit();
      ((ISupportInitialize)(this.panel)).EndInit();
      this.panel.ResumeLayout(false);
      this.panel.PerformLayout();
      ((ISupportInitialize)(this.checkAuto.Properties)).EndInit();
      this.ResumeLayout(false);
    }

    void SaveLogin()
    {
      var acc = new Account()
      {
        Prefix = textPrefix.Text,
        Number = textNumber.Text,
        Password = textPassword.Text,
        Platform = GetPlatform(),
        AutoLogin = checkAuto.Checked
      };

      // FileMode.Create truncates any existing file. The Account is XML-serialized through the
      // Crypto encryptor, so the file holds the encrypted XML.
      var fs = File.Open(AccountFile, FileMode.Create);
      var cs = new CryptoStream(fs, Crypto.GetEncryptor(), CryptoStreamMode.Write);

      new XmlSerializer(typeof(Account)).Serialize(cs, acc);
      
      // Closing the CryptoStream flushes the final block and also closes fs.
      cs.Close();
    }

    void LoadLogin()
    {
      // Returning here also skips the auto-login hookup at the end.
      if (!File.Exists(AccountFile))
        return;
      
      FileStream fs = null;
      CryptoStream cs = null;
      
      try
      {
        fs = File.Open(AccountFile, FileMode.Open);
        cs = new CryptoStream(fs, Crypto.GetDecryptor(), CryptoStreamMode.Read);

        // Reads back what SaveLogin wrote, using the matching decryptor. A corrupt or unreadable
        // file throws into the catch, which can leave the fields unfilled or partly filled.
        var acc = new XmlSerializer(typeof(Account)).Deserialize(cs) as Account;

        int country = CountryCode.GetIndex(acc.Prefix);

        textNumber.Text = acc.Number;
        textPassword.Text = acc.Password;
        checkSave.Checked = true;
        checkAuto.Checked = acc.AutoLogin;
        // Setting the index refires comboCountry_SelectedIndexChanged, which rewrites textPrefix
        // from the chosen country.
        comboCountry.SelectedIndex = country;
        SetPlatform(acc.Platform);

        cs.Close();
      }
      catch (Exception e)
      {
        Console.WriteLine(e.Message);
      }
      
      // fs is closed here because on failure cs may never have been closed. On success this
      // follows cs.Close.
      if (fs != null)
        fs.Close();

      // Hooking buttonLogin_Click to Load makes the form log in as soon as it is first shown,
      // using the restored fields.
      if (checkAuto.Checked)
        Load += buttonLogin_Click;
    }

    /// <summary>
    /// Returns the Tag of the first checked radio, or null when none is checked; buttonLogin_Click
    /// rejects null.
    /// </summary>
    string GetPlatform()
    {
      foreach (var item in radioList)
        if (item.Checked)
          return item.Tag as string;

      return null;
    }

    /// <summary>
    /// Checks the radio whose Tag equals the saved value. A null or unknown platform leaves the
    /// radios unchanged.
    /// </summary>
    void SetPlatform(string platform)
    {
      if (platform != null)
        foreach (var item in radioList)
          if (item.Tag.Equals(platform))
          {
            item.Checked = true;
            break;
          }
    }

    void SetProgress(int position)
    {
      // WorkerRun calls this from the background thread, so Invoke runs the update on the UI
      // thread and blocks the worker until it finishes.
      this.Invoke(new Action(() => { progressBar.Position = position; }));
    }

    void WorkerRun(object sender, DoWorkEventArgs e)
    {
      // Runs on the worker thread: connect first, then log in. Progress values 25, 50 and 75 mark
      // the stages.
      Wassapi.GetInstance().Connect();
      SetProgress(25);
      
      Account account = e.Argument as Account;
      WALogin waLogin = new WALogin();
      SetProgress(50);

      byte[] password = null;
      
      // For "Old", the bytes come from WAPassword.GenerateBytes on the typed text. "New" expects
      // Base64, so other text throws and the catch returns with no Result, which WorkerEnd reports
      // as a failed login.
      try
      {
        if (account.Platform.Equals("Old"))
          password = WAPassword.GenerateBytes(account.Password);

        if (account.Platform.Equals("New"))
          password = Convert.FromBase64String(account.Password);
      }
      catch
      {
        return;
      }

      e.Result = waLogin.Login(account.Prefix, account.Number, password);

      SetProgress(75);
    }

    void WorkerEnd(object sender, RunWorkerCompletedEventArgs e)
    {
      // An exception from WorkerRun arrives in e.Error, and reading e.Result would then rethrow
      // it. The error case is therefore mapped to null first.
      Account account = e.Error == null ? e.Result as Account : null;

      if (account != null)
      {
        SetProgress(100);
       
        var formContacts = new FormContacts(account);

        // The checkbox decides whether the credentials persist. Unchecking it deletes any earlier
        // file; File.Delete does nothing when the file is absent.
        if (checkSave.Checked)
          SaveLogin();
        else
          File.Delete(AccountFile);

        // FormContacts is shown with this form as owner, and the login form hides rather than
        // closes.
        formContacts.Show(this);
        this.Hide();
      }
      else
      {
        MessageBox.Show(Properties.Resources.NumberPasswordWrong, Properties.Resources.LoginFailed);
      }

      // Set basic input stuff
      buttonRegister.Enabled = true;
      buttonLogin.Enabled = true;
      comboCountry.Enabled = true;
      textNumber.Enabled = true;
      textPassword.Enabled = true;
      checkSave.Enabled = true;
      checkAuto.Enabled = true;

      foreach (var item in radioList)
        item.Enabled = true;
      
      SetProgress(0);
    }

    private void buttonLogin_Click(object sender, EventArgs e)
    {
      var number = textNumber.Text;
      // Accepts only a number made of one or more digits; an empty field fails too.
      if (!Regex.IsMatch(number, @"^\d+$"))
      {
        MessageBox.Show(Properties.Resources.NumberOnlyDigits);
        return;
      }

      string platform = GetPlatform();
      if (platform == null)
      {
        MessageBox.Show(Properties.Resources.WAVersionRequired);
        return;
      }

      // AutoLogin is left unset here because SaveLogin reads checkAuto itself when it writes the
      // file.
      var account = new Account()
      {
        Prefix = textPrefix.Text,
        Number = number,
        Password = textPassword.Text,
        Platform = platform
      };

      // Disable the input
      buttonRegister.Enabled = false;
      buttonLogin.Enabled = false;
      comboCountry.Enabled = false;
      textNumber.Enabled = false;
      textPassword.Enabled = false;
      checkSave.Enabled = false;
      checkAuto.Enabled = false;

      foreach (var item in radioList)
        item.Enabled = false;

      // Dispatch a background thread
      backgroundWorker.RunWorkerAsync(account);
    }

    private void comboCountry_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Skips events raised while the list is still empty. A country with an empty prefix leaves
      // textPrefix editable so the user can type one.
      if (comboCountry.Items.Count > 0)
      {
        var country = comboCountry.SelectedItem as CountryCode;
        textPrefix.Text = country.Prefix;
        textPrefix.ReadOnly = country.Prefix.Length > 0;
      }
    }

    private void labelWhat_Click(object sender, EventArgs e)
    {
      new FormPassword().Show();
    }

    private void buttonRegister_Click(object sender, EventArgs e)
    {
      new FormRequest().ShowDialog();
    }
  }
}
