/*
 * Completes registration by sending the stored prefix, number and id together with the typed code
 * to WARegister.Register.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Wassapp
{
  public class FormRegister : Form
  {
    private System.ComponentModel.IContainer components = null;
    private Label labelCode;
    private TextBox textCode;
    private Button buttonRegister;

    string Prefix;
    string Number;
    string Id;

    public FormRegister(string prefix, string number, string id)
    {
      InitializeComponent();

      Prefix = prefix;
      Number = number;
      Id = id;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();

      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.labelCode = new Label();
      this.textCode = new TextBox();
      this.buttonRegister = new Button();
      this.SuspendLayout();

      this.labelCode.AutoSize = true;
      this.labelCode.Location = new Point(12, 12);
      this.labelCode.Name = "labelCode";
      this.labelCode.TabIndex = 0;
      this.labelCode.Text = "Type the code you received:";

      this.textCode.Location = new Point(12, 30);
      this.textCode.Name = "textCode";
      this.textCode.Size = new Size(260, 20);
      this.textCode.TabIndex = 1;

      this.buttonRegister.Location = new Point(197, 62);
      this.buttonRegister.Name = "buttonRegister";
      this.buttonRegister.Size = new Size(75, 23);
      this.buttonRegister.TabIndex = 2;
      this.buttonRegister.Text = "Register";
      this.buttonRegister.UseVisualStyleBackColor = true;
      this.buttonRegister.Click += new EventHandler(this.buttonRegister_Click);

      this.AcceptButton = this.buttonRegister;
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.ClientSize = new Size(284, 97);
      this.Controls.Add(this.buttonRegister);
      this.Controls.Add(this.textCode);
      this.Controls.Add(this.labelCode);
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FormRegister";
      this.StartPosition = FormStartPosition.CenterScreen;
      this.Text = "Register";
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private void buttonRegister_Click(object sender, EventArgs e)
    {
      var result = WARegister.Register(Prefix, Number, textCode.Text.Trim(), Id);

      // Success needs a non-null result whose status key is "ok". The pw key is then shown modally
      // before this form closes. Any other result leaves the form open for another code.
      if (result != null && result.GetKey("status") == "ok")
      {
        new FormRegPassword(result.GetKey("pw")).ShowDialog();
        Close();
      }
      else
        MessageBox.Show(Properties.Resources.RegisterError);
    }
  }
}
