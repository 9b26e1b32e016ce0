/*
 * Progress window with no buttons. Its owner updates it through SetProgress and closes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Wassapp
{
  public class FormUpload : Form
  {
    private System.ComponentModel.IContainer components = null;
    private Label labelUpload;
    private ProgressBar progressBar;

    public FormUpload()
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
      this.labelUpload = new Label();
      this.progressBar = new ProgressBar();
      this.SuspendLayout();

      this.labelUpload.AutoSize = true;
      this.labelUpload.Location = new Point(12, 12);
      this.labelUpload.Name = "labelUpload";
      this.labelUpload.TabIndex = 0;
      this.labelUpload.Text = "Uploading...";

      this.progressBar.Location = new Point(12, 32);
      this.progressBar.Name = "progressBar";
      this.progressBar.Size = new Size(260, 23);
      this.progressBar.TabIndex = 1;

      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.ClientSize = new Size(284, 67);
      this.Controls.Add(this.progressBar);
      this.Controls.Add(this.labelUpload);
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FormUpload";
      this.StartPosition = FormStartPosition.CenterScreen;
      this.Text = "Upload";
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    public void SetProgress(int percent)
    {
      // Clamped because ProgressBar throws outside its default 0–100 range. For example, 150 shows
      // 100 and -5 shows 0.
      progressBar.Value = Math.Max(0, Math.Min(100, percent));
    }
  }
}
