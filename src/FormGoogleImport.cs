/*
 * Reads a Google account's contacts with the typed e-mail and password. It runs them through
 * WAContacts using the user's own prefix and number, then raises ContactsImported with the
 * resulting list as sender.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Wassapp
{
  public class FormGoogleImport : Form
  {
    private System.ComponentModel.IContainer components = null;
    private Label labelAccount;
    private TextBox textAccount;
    private Label labelPassword;
    private TextBox textPassword;
    private Button buttonImport;

    Account Account;

    public event EventHandler ContactsImported;

    public FormGoogleImport(Account account)
    {
      InitializeComponent();

      Account = account;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();

      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.labelAccount = new Label();
      this.textAccount = new TextBox();
      this.labelPassword = new Label();
      this.textPassword = new TextBox();
      this.buttonImport = new Button();
      this.SuspendLayout();

      this.labelAccount.AutoSize = true;
      this.labelAccount.Location = new Point(12, 12);
      this.labelAccount.Name = "labelAccount";
      this.labelAccount.TabIndex = 0;
      this.labelAccount.Text = "Google account (e-mail):";

      this.textAccount.Location = new Point(12, 30);
      this.textAccount.Name = "textAccount";
      this.textAccount.Size = new Size(260, 20);
      this.textAccount.TabIndex = 1;

      this.labelPassword.AutoSize = true;
      this.labelPassword.Location = new Point(12, 58);
      this.labelPassword.Name = "labelPassword";
      this.labelPassword.TabIndex = 2;
      this.labelPassword.Text = "Password:";

      this.textPassword.Location = new Point(12, 76);
      this.textPassword.Name = "textPassword";
      this.textPassword.PasswordChar = '*';
      this.textPassword.Size = new Size(260, 20);
      this.textPassword.TabIndex = 3;

      this.buttonImport.Location = new Point(197, 108);
      this.buttonImport.Name = "buttonImport";
      this.buttonImport.Size = new Size(75, 23);
      this.buttonImport.TabIndex = 4;
      this.buttonImport.Text = "Import";
      this.buttonImport.UseVisualStyleBackColor = true;
      this.buttonImport.Click += new EventHandler(this.buttonImport_Click);

      this.AcceptButton = this.buttonImport;
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.ClientSize = new Size(284, 143);
      this.Controls.Add(this.buttonImport);
      this.Controls.Add(this.textPassword);
      this.Controls.Add(this.labelPassword);
      this.Controls.Add(this.textAccount);
      this.Controls.Add(this.labelAccount);
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FormGoogleImport";
      this.StartPosition = FormStartPosition.CenterScreen;
      this.Text = "Import Google contacts";
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private void buttonImport_Click(object sender, EventArgs e)
    {
      List<Contact> contacts = GoogleContacts.GetContacts(textAccount.Text.Trim(), textPassword.Text);
      // Null means the read failed. The dialog stays open with its fields filled, so the user can
      // correct them and retry.
      if (contacts == null)
      {
        MessageBox.Show("The Google contacts could not be read. Check the account and the password.",
          Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }

      // Subscribers get what WAContacts returns, not the raw Google list.
      List<Contact> registered = WAContacts.GetContacts(Account.Prefix, Account.Number, contacts);
      if (ContactsImported != null)
        ContactsImported(registered, EventArgs.Empty);

      Close();
    }
  }
}
