// Stand-in for the DevExpress XtraEditors controls: the enums, editor button and event types of
// DevExpress.XtraEditors.Controls, DevExpress.XtraEditors.Mask and DevExpress.XtraEditors.
using System;
using System.Drawing;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public enum ImageLocation
    {
        Default,
        MiddleCenter
    }
}

namespace DevExpress.XtraEditors.Mask
{
    public enum AutoCompleteType
    {
        Default,
        None
    }

    public enum MaskType
    {
        None
    }

    public class MaskProperties
    {
        public AutoCompleteType AutoComplete { get; set; }
        public bool BeepOnError { get; set; }
        public string EditMask { get; set; }
        public bool IgnoreMaskBlank { get; set; }
        public MaskType MaskType { get; set; }
        public char PlaceHolder { get; set; }
        public bool SaveLiteral { get; set; }
        public bool ShowPlaceHolders { get; set; }
        public bool UseMaskAsDisplayFormat { get; set; }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles
    {
        Default,
        NoBorder,
        Simple,
        Office2003
    }

    public enum ProgressViewStyle
    {
        Solid,
        Broken
    }

    public enum ButtonPredefines
    {
        Glyph
    }

    public class EditorButton
    {
        /// <summary>
        /// This stub keeps only caption, width, enabled, visible, isLeft and image. It drops kind,
        /// image location, shortcut, appearance, tool tips, tag and the transparency flag, which
        /// DevExpress's EditorButton exposes as properties.
        /// </summary>
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible,
            bool isLeft, ImageLocation imageLocation, Image image, KeyShortcut shortcut,
            SerializableAppearanceObject appearance, string toolTip, object tag, SuperToolTip superTip,
            bool enableImageTransparency)
        {
            Caption = caption;
            Width = width;
            Enabled = enabled;
            Visible = visible;
            IsLeft = isLeft;
            Image = image;
        }

        public string Caption { get; }
        public int Width { get; }
        public bool Enabled { get; }
        public bool Visible { get; }
        public bool IsLeft { get; }
        public Image Image { get; }
    }

    public class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button)
        {
            Button = button;
        }

        public EditorButton Button { get; }
    }

    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);
}
