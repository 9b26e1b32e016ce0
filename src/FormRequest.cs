/*
 * Registration request dialog. The user picks a country, enters a number and an identification
 * string, and chooses SMS or voice. The click checks the input, turns the identification into a
 * password with WAPassword.Generate and calls WARegister.RequestCode. A "sent" status opens
 * FormRegister to enter the code; an "ok" status shows the returned password in FormRegPassword.
 */
using System;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace Wassapp
{
  public class FormRequest : Form
  {
    private System.ComponentModel.IContainer components = null;
    private TextBox textPrefix;
    private Label labelCountry;
    private ComboBox comboCountry;
    private TextBox textNumber;
    private Label labelNumber;
    private Button buttonRequest;
    private Label labelRegister;
    private Label labelMethod;
    private RadioButton radioCall;
    private RadioButton radioSMS;
    private MaskedTextBox textIdentification;
    private Label labelIdentification;

    /// <summary>
    /// Searched in order for the checked radio, whose Tag is the method string sent with the
    /// request.
    /// </summary>
    RadioButton[] Methods;

    public FormRequest()
    {
      InitializeComponent();

      comboCountry.DataSource = CountryCode.GetCountries();
      comboCountry.SelectedIndex = 0;

      Methods = new RadioButton[] { radioSMS, radioCall };
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();

      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      var resources = new System.ComponentModel.ComponentResourceManager(typeof(FormRequest));
      this.textPrefix = new TextBox();
      this.labelCountry = new Label();
      this.comboCountry = new ComboBox();
      this.textNumber = new TextBox();
      this.labelNumber = new Label();
      this.buttonRequest = new Button();
      this.labelRegister = new Label();
      this.labelMethod = new Label();
      this.radioCall = new RadioButton();
      this.radioSMS = new RadioButton();
      this.textIdentification = new MaskedTextBox();
      this.labelIdentification = new Label();
      this.SuspendLayout();

      resources.ApplyResources(this.textPrefix, "textPrefix");
      this.textPrefix.Name = "textPrefix";
      this.textPrefix.ReadOnly = true;

      resources.ApplyResources(this.labelCountry, "labelCountry");
      this.labelCountry.Name = "labelCountry";

      resources.ApplyResources(this.comboCountry, "comboCountry");
      this.comboCountry.DropDownStyle = ComboBoxStyle.DropDownList;
      this.comboCountry.FormattingEnabled = true;
      this.comboCountry.Name = "comboCountry";
      this.comboCountry.SelectedIndexChanged += new EventHandler(this.comboCountry_SelectedIndexChanged);

      resources.ApplyResources(this.textNumber, "textNumber");
      this.textNumber.Name = "textNumber";

      resources.ApplyResources(this.labelNumber, "labelNumber");
      this.labelNumber.Name = "labelNumber";

      resources.ApplyResources(this.buttonRequest, "buttonRequest");
      this.buttonRequest.Name = "buttonRequest";
      this.buttonRequest.UseVisualStyleBackColor = true;
      this.buttonRequest.Click += new EventHandler(this.buttonRequest_Click);

      resources.ApplyResources(this.labelRegister, "labelRegister");
      this.labelRegister.Name = "labelRegister";

      resources.ApplyResources(this.labelMethod, "labelMethod");
      this.labelMethod.Name = "labelMethod";

      resources.ApplyResources(this.radioCall, "radioCall");
      this.radioCall.Name = "radioCall";
      this.radioCall.Tag = "voice";
      this.radioCall.UseVisualStyleBackColor = true;

      resources.ApplyResources(this.radioSMS, "radioSMS");
      this.radioSMS.Checked = true;
      this.radioSMS.Name = "radioSMS";
      this.radioSMS.TabStop = true;
      this.radioSMS.Tag = "sms";
      this.radioSMS.UseVisualStyleBackColor = true;

      resources.ApplyResources(this.textIdentification, "textIdentification");
      this.textIdentification.Name = "textIdentification";
      this.textIdentification.PasswordChar = '*';

      resources.ApplyResources(this.labelIdentification, "labelIdentification");
      this.labelIdentification.Name = "labelIdentification";

      this.AcceptButton = this.buttonRequest;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this.labelIdentification);
      this.Controls.Add(this.textIdentification);
      this.Controls.Add(this.radioSMS);
      this.Controls.Add(this.radioCall);
      this.Controls.Add(this.labelMethod);
      this.Controls.Add(this.labelRegister);
      this.Controls.Add(this.buttonRequest);
      this.Controls.Add(this.textPrefix);
      this.Controls.Add(this.labelCountry);
      this.Controls.Add(this.comboCountry);
      this.Controls.Add(this.textNumber);
      this.Controls.Add(this.labelNumber);
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FormRequest";
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private void comboCountry_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Skips events raised before the list is filled. An empty prefix keeps textPrefix editable.
      if (comboCountry.Items.Count > 0)
      {
        var country = comboCountry.SelectedItem as CountryCode;
        textPrefix.Text = country.Prefix;
        textPrefix.ReadOnly = country.Prefix.Length > 0;
      }
    }

    private void buttonRequest_Click(object sender, EventArgs e)
    {
      var phone = textNumber.Text;
      var prefix = textPrefix.Text;
      var iden = textIdentification.Text;

      if (!Regex.IsMatch(phone, @"^\d+$"))
      {
        MessageBox.Show(Properties.Resources.NumberOnlyDigits);
        return;
      }

      if (iden.Length == 0)
      {
        MessageBox.Show(Properties.Resources.IdentificationNotEmpty);
        return;
      }

      // The same derived string is passed on to FormRegister, so registration uses the derived
      // value and not the typed text.
      iden = WAPassword.Generate(iden);

      // Defaults to "sms" if no radio is checked; radioSMS starts checked.
      string method = "sms";
      foreach (var radio in Methods)
        if (radio.Checked)
        {
          method = radio.Tag as string;
          break;
        }

      var result = WARegister.RequestCode(prefix, phone, iden, method);

      if (result == null)
      {
        MessageBox.Show(Properties.Resources.RegisterError);
        return;
      }

      // With "sent", this dialog closes before FormRegister opens modally. With "ok",
      // FormRegPassword is shown first and this dialog closes after it. Any other status is
      // reported as RegisterError.
      switch (result.GetKey("status"))
      {
        case "sent":
          Close();
          new FormRegister(prefix, phone, iden).ShowDialog();
          break;
        case "ok":
          new FormRegPassword(result.GetKey("pw")).ShowDialog();
          Close();
          break;
        default:
          MessageBox.Show(Properties.Resources.RegisterError);
          break;
      }
    }
  }
}
