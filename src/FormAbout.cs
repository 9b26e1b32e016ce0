/*
 * Fixed About dialog with the logo, the name and a description. OK carries DialogResult OK and is
 * the accept button, so Enter or a click closes a modal ShowDialog.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Wassapp
{
  public class FormAbout : Form
  {
    private System.ComponentModel.IContainer components = null;
    private PictureBox pictureLogo;
    private Label labelName;
    private Label labelDescription;
    private Button buttonOK;

    public FormAbout()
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
      this.pictureLogo = new PictureBox();
      this.labelName = new Label();
      this.labelDescription = new Label();
      this.buttonOK = new Button();
      ((System.ComponentModel.ISupportInitialize)(this.pictureLogo)).BeginInit();
      this.SuspendLayout();

      this.pictureLogo.Image = Properties.Resources.logo;
      this.pictureLogo.Location = new Point(42, 12);
      this.pictureLogo.Name = "pictureLogo";
      this.pictureLogo.Size = new Size(200, 60);
      this.pictureLogo.TabStop = false;

      this.labelName.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold);
      this.labelName.Location = new Point(12, 80);
      this.labelName.Name = "labelName";
      this.labelName.Size = new Size(260, 24);
      this.labelName.TabIndex = 1;
      this.labelName.Text = "Wassapp";
      this.labelName.TextAlign = ContentAlignment.MiddleCenter;

      this.labelDescription.Location = new Point(12, 106);
      this.labelDescription.Name = "labelDescription";
      this.labelDescription.Size = new Size(260, 20);
      this.labelDescription.TabIndex = 2;
      this.labelDescription.Text = "A desktop chat client.";
      this.labelDescription.TextAlign = ContentAlignment.MiddleCenter;

      this.buttonOK.DialogResult = DialogResult.OK;
      this.buttonOK.Location = new Point(105, 136);
      this.buttonOK.Name = "buttonOK";
      this.buttonOK.Size = new Size(75, 23);
      this.buttonOK.TabIndex = 0;
      this.buttonOK.Text = "OK";
      this.buttonOK.UseVisualStyleBackColor = true;

      this.AcceptButton = this.buttonOK;
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.ClientSize = new Size(284, 171);
      this.Controls.Add(this.buttonOK);
      this.Controls.Add(this.labelDescription);
      this.Controls.Add(this.labelName);
      this.Controls.Add(this.pictureLogo);
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FormAbout";
      this.StartPosition = FormStartPosition.CenterScreen;
      this.Text = "About Wassapp";
      ((System.ComponentModel.ISupportInitialize)(this.pictureLogo)).EndInit();
      this.ResumeLayout(false);
    }
  }
}
