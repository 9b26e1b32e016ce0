/*
 * Shown after registration. The password from the constructor sits in a read-only box, so it can
 * be selected and copied. OK closes with DialogResult OK.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Wassapp
{
  public class FormRegPassword : Form
  {
    private System.ComponentModel.IContainer components = null;
    private Label labelInfo;
    private TextBox textPassword;
    private Button buttonOK;

    public FormRegPassword(string pw)
    {
      InitializeComponent();

      textPassword.Text = pw;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();

      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.labelInfo = new Label();
      this.textPassword = new TextBox();
      this.buttonOK = new Button();
      this.SuspendLayout();

      this.labelInfo.Location = new Point(12, 12);
      this.labelInfo.Name = "labelInfo";
      this.labelInfo.Size = new Size(360, 30);
      this.labelInfo.TabIndex = 2;
      this.labelInfo.Text = "Registration complete. This is your password: choose New on the login " +
        "window and type it there.";

      this.textPassword.Location = new Point(12, 45);
      this.textPassword.Name = "textPassword";
      this.textPassword.ReadOnly = true;
      this.textPassword.Size = new Size(360, 20);
      this.textPassword.TabIndex = 0;

      this.buttonOK.DialogResult = DialogResult.OK;
      this.buttonOK.Location = new Point(297, 77);
      this.buttonOK.Name = "buttonOK";
      this.buttonOK.Size = new Size(75, 23);
      this.buttonOK.TabIndex = 1;
      this.buttonOK.Text = "OK";
      this.buttonOK.UseVisualStyleBackColor = true;

      this.AcceptButton = this.buttonOK;
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.ClientSize = new Size(384, 112);
      this.Controls.Add(this.buttonOK);
      this.Controls.Add(this.textPassword);
      this.Controls.Add(this.labelInfo);
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FormRegPassword";
      this.StartPosition = FormStartPosition.CenterScreen;
      this.Text = "Your password";
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
