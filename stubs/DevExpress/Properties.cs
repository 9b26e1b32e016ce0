// Stand-in for the DevExpress XtraEditors controls: the "Properties" objects of the editors.
// The forms cast them to ISupportInitialize around the designer's settings.
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors
{
    public class EditorProperties : ISupportInitialize
    {
        public string AccessibleDescription { get; set; }
        public string AccessibleName { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        /// <summary>
        /// AutoHeight, BorderStyle and Appearance are only kept here; the DevExpress editors size
        /// and draw themselves from them.
        /// </summary>
        public bool AutoHeight { get; set; }
        public BorderStyles BorderStyle { get; set; }

        public virtual void BeginInit()
        {
        }

        public virtual void EndInit()
        {
        }
    }

    public class CheckEditProperties : EditorProperties
    {
        readonly CheckEdit owner;

        internal CheckEditProperties(CheckEdit owner)
        {
            this.owner = owner;
        }

        public string Caption
        {
            get { return owner.Text; }
            set { owner.Text = value; }
        }

        public string DisplayValueChecked { get; set; }
        public string DisplayValueGrayed { get; set; }
        public string DisplayValueUnchecked { get; set; }
    }

    public class LookAndFeel
    {
        public string SkinName { get; set; }
        public bool UseDefaultLookAndFeel { get; set; }
    }

    public class ProgressBarProperties : EditorProperties
    {
        public AppearanceObject AppearanceDisabled { get; } = new AppearanceObject();
        public AppearanceObject AppearanceFocused { get; } = new AppearanceObject();
        public AppearanceObject AppearanceReadOnly { get; } = new AppearanceObject();
        public LookAndFeel LookAndFeel { get; } = new LookAndFeel();
        public bool PercentView { get; set; }
        public ProgressViewStyle ProgressViewStyle { get; set; }
    }

    public class ButtonEditProperties : EditorProperties
    {
        readonly ButtonEdit owner;

        internal ButtonEditProperties(ButtonEdit owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Buttons is a plain List here, where DevExpress gives its own EditorButtonCollection.
        /// </summary>
        public List<EditorButton> Buttons { get; } = new List<EditorButton>();
        public MaskProperties Mask { get; } = new MaskProperties();
        public string NullValuePrompt { get; set; }
        public bool NullValuePromptShowForEmptyValue { get; set; }

        public event ButtonPressedEventHandler ButtonClick;

        // The designer fills Buttons between BeginInit and EndInit; the editor builds them here.
        public override void EndInit()
        {
            owner.CreateButtons();
        }

        internal void RaiseButtonClick(ButtonPressedEventArgs e)
        {
            ButtonClick?.Invoke(owner, e);
        }
    }
}
