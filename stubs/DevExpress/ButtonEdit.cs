// Stand-in for the DevExpress XtraEditors controls: ButtonEdit, a text box with buttons beside it.
// The box's key events are raised as the editor's own; a button click raises
// Properties.ButtonClick and ButtonClick.
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public class ButtonEdit : Control
    {
        readonly TextBox box = new TextBox();

        public ButtonEdit()
        {
            Properties = new ButtonEditProperties(this);
            SetStyle(ControlStyles.Selectable, false);
            box.Dock = DockStyle.Fill;
            box.KeyDown += (sender, e) => OnKeyDown(e);
            box.KeyPress += (sender, e) => OnKeyPress(e);
            box.KeyUp += (sender, e) => OnKeyUp(e);
            Controls.Add(box);
        }

        public ButtonEditProperties Properties { get; }

        public event ButtonPressedEventHandler ButtonClick;

        public override string Text
        {
            get { return box.Text; }
            set { box.Text = value; }
        }

        /// <summary>
        /// Buttons exist only after this call, and later changes to Properties.Buttons do not show.
        /// In DevExpress, ButtonEdit shows its Buttons collection as it changes.
        /// </summary>
        internal void CreateButtons()
        {
            foreach (EditorButton item in Properties.Buttons)
            {
                var button = new Button();
                button.Text = item.Caption;
                button.Image = item.Image;
                button.Width = item.Width > 0 ? item.Width : TextRenderer.MeasureText(button.Text, Font).Width + 16;
                button.Enabled = item.Enabled;
                button.Visible = item.Visible;
                button.Dock = item.IsLeft ? DockStyle.Left : DockStyle.Right;
                button.Click += (sender, e) =>
                {
                    var args = new ButtonPressedEventArgs(item);
                    Properties.RaiseButtonClick(args);
                    ButtonClick?.Invoke(this, args);
                };
                Controls.Add(button);
            }
        }
    }
}
