/*
 * Builds a Contact from a typed name and number and raises AddContact with that Contact as sender.
 * The Account supplies only the prefix used to complete the number.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Wassapp
{
  public class FormAddContact : Form
  {
    private System.ComponentModel.IContainer components = null;
    private Label labelName;
    private TextBox textName;
    private Label labelNumber;
    private TextBox textNumber;
    private Button buttonOK;

    Account Account;

    public event EventHandler AddContact;

    public FormAddContact(Account account)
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
      this.labelName = new Label();
      this.textName = new TextBox();
      this.labelNumber = new Label();
      this.textNumber = new TextBox();
      this.buttonOK = new Button();
      this.SuspendLayout();

      this.labelName.AutoSize = true;
      this.labelName.Location = new Point(12, 15);
      this.labelName.Name = "labelName";
      this.labelName.TabIndex = 0;
      this.labelName.Text = "Name:";

      this.textName.Location = new Point(80, 12);
      this.textName.Name = "textName";
      this.textName.Size = new Size(192, 20);
      this.textName.TabIndex = 1;

      this.labelNumber.AutoSize = true;
      this.labelNumber.Location = new Point(12, 41);
      this.labelNumber.Name = "labelNumber";
      this.labelNumber.TabIndex = 2;
      this.labelNumber.Text = "Number:";

      this.textNumber.Location = new Point(80, 38);
      this.textNumber.Name = "textNumber";
      this.textNumber.Size = new Size(192, 20);
      this.textNumber.TabIndex = 3;

      this.buttonOK.Location = new Point(197, 70);
      this.buttonOK.Name = "buttonOK";
      this.buttonOK.Size = new Size(75, 23);
      this.buttonOK.TabIndex = 4;
      this.buttonOK.Text = "OK";
      this.buttonOK.UseVisualStyleBackColor = true;
      this.buttonOK.Click += new EventHandler(this.buttonOK_Click);

      this.AcceptButton = this.buttonOK;
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.ClientSize = new Size(284, 105);
      this.Controls.Add(this.buttonOK);
      this.Controls.Add(this.textNumber);
      this.Controls.Add(this.labelNumber);
      this.Controls.Add(this.textName);
      this.Controls.Add(this.labelName);
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FormAddContact";
      this.StartPosition = FormStartPosition.CenterScreen;
      this.Text = "Add contact";
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private void buttonOK_Click(object sender, EventArgs e)
    {
      // "+34 600 111 222", "0034 600111222" and a local "600111222" all give the full number.
      var contact = new Contact(textName.Text.Trim(), Utilities.ConvertNumber(textNumber.Text.Trim(), Account.Prefix));
      // The dialog closes whether or not anyone handles AddContact.
      if (AddContact != null)
        AddContact(contact, EventArgs.Empty);

      Close();
    }
  }
}
