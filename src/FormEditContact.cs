/*
 * Edit dialog prefilled with the current name. OK raises EditContact with the trimmed new name and
 * then closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Wassapp
{
  public class FormEditContact : Form
  {
    private System.ComponentModel.IContainer components = null;
    private Label labelName;
    private TextBox textName;
    private Button buttonOK;

    public event EventHandler EditContact;

    public FormEditContact(string name)
    {
      InitializeComponent();

      textName.Text = name;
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

      this.buttonOK.Location = new Point(197, 44);
      this.buttonOK.Name = "buttonOK";
      this.buttonOK.Size = new Size(75, 23);
      this.buttonOK.TabIndex = 2;
      this.buttonOK.Text = "OK";
      this.buttonOK.UseVisualStyleBackColor = true;
      this.buttonOK.Click += new EventHandler(this.buttonOK_Click);

      this.AcceptButton = this.buttonOK;
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.ClientSize = new Size(284, 79);
      this.Controls.Add(this.buttonOK);
      this.Controls.Add(this.textName);
      this.Controls.Add(this.labelName);
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FormEditContact";
      this.StartPosition = FormStartPosition.CenterScreen;
      this.Text = "Edit contact";
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private void buttonOK_Click(object sender, EventArgs e)
    {
      // The name travels as the sender object, so handlers cast it to string. EventArgs.Empty
      // carries nothing.
      if (EditContact != null)
        EditContact(textName.Text.Trim(), EventArgs.Empty);

      Close();
    }
  }
}
