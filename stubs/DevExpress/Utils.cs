// Stand-in for the DevExpress XtraEditors controls: the DevExpress.Utils types the forms name.
// Appearance objects only keep the designer's values; the controls draw with Windows Forms.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    /// <summary>
    /// Only the members the forms name are declared: DevExpress also has Near and Center here, and
    /// Top and Bottom in VertAlignment.
    /// </summary>
    public enum HorzAlignment
    {
        Default,
        Far
    }

    public enum VertAlignment
    {
        Default,
        Center
    }

    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
        public bool UseBorderColor { get; set; }
        public bool UseFont { get; set; }
    }

    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
        public VertAlignment VAlignment { get; set; }
    }

    public class AppearanceObject
    {
        public Color BackColor { get; set; }
        public Color BorderColor { get; set; }
        public Font Font { get; set; }
        public LinearGradientMode GradientMode { get; set; }
        public Image Image { get; set; }
        public Image DisabledImage { get; set; }
        public Image HoverImage { get; set; }
        public Image PressedImage { get; set; }
        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; } = new TextOptions();
    }

    public class SerializableAppearanceObject : AppearanceObject
    {
    }

    public class SuperToolTip
    {
    }

    public class KeyShortcut
    {
        public KeyShortcut(Keys key)
        {
            Key = key;
        }

        public Keys Key { get; }
    }
}
