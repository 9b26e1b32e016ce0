/*
 * Help dialog describing two password kinds: Old, derived from the phone's IMEI or Wi-Fi MAC, and
 * New, the base64 text given by registration. OK only closes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Wassapp
{
  public class FormPassword : Form
  {
    private System.ComponentModel.IContainer components = null;
    private Label labelOld;
    private Label labelOldText;
    private Label labelNew;
    private Label labelNewText;
    private Button buttonOK;

    public FormPassword()
    {
      InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();

      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.labelOld = new Label();
      this.labelOldText = new Label();
      this.labelNew = new Label();
      this.labelNewText = new Label();
      this.buttonOK = new Button();
      this.SuspendLayout();

      this.labelOld.AutoSize = true;
      this.labelOld.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold);
      this.labelOld.Location = new Point(12, 12);
      this.labelOld.Name = "labelOld";
      this.labelOld.TabIndex = 0;
      this.labelOld.Text = "Old";

      this.labelOldText.Location = new Point(12, 30);
      this.labelOldText.Name = "labelOldText";
      this.labelOldText.Size = new Size(360, 44);
      this.labelOldText.TabIndex = 1;
      this.labelOldText.Text = "Type the IMEI of your phone (dial *#06# to see it). On some phones it is the " +
        "Wi-Fi MAC address instead. The password is derived from it.";

      this.labelNew.AutoSize = true;
      this.labelNew.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold);
      this.labelNew.Location = new Point(12, 82);
      this.labelNew.Name = "labelNew";
      this.labelNew.TabIndex = 2;
      this.labelNew.Text = "New";

      this.labelNewText.Location = new Point(12, 100);
      this.labelNewText.Name = "labelNewText";
      this.labelNewText.Size = new Size(360, 44);
      this.labelNewText.TabIndex = 3;
      this.labelNewText.Text = "Type the password that the registration gave you: the base64 text shown " +
        "after registering.";

      this.buttonOK.Location = new Point(297, 150);
      this.buttonOK.Name = "buttonOK";
      this.buttonOK.Size = new Size(75, 23);
      this.buttonOK.TabIndex = 4;
      this.buttonOK.Text = "OK";
      this.buttonOK.UseVisualStyleBackColor = true;
      this.buttonOK.Click += new EventHandler(this.buttonOK_Click);

      this.AcceptButton = this.buttonOK;
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.ClientSize = new Size(384, 185);
      this.Controls.Add(this.buttonOK);
      this.Controls.Add(this.labelNewText);
      this.Controls.Add(this.labelNew);
      this.Controls.Add(this.labelOldText);
      this.Controls.Add(this.labelOld);
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FormPassword";
      this.StartPosition = FormStartPosition.CenterScreen;
      this.Text = "What is the password?";
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private void buttonOK_Click(object sender, EventArgs e)
    {
      Close();
    }
  }
}
