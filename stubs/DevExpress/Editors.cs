// Stand-in for the DevExpress XtraEditors controls: check box, progress bar, label, panel and
// split container, each a plain Windows Forms control with the members the forms use.
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public class CheckEdit : CheckBox
    {
        public CheckEdit()
        {
            Properties = new CheckEditProperties(this);
        }

        public CheckEditProperties Properties { get; }
    }

    public class ProgressBarControl : ProgressBar
    {
        public ProgressBarProperties Properties { get; } = new ProgressBarProperties();

        public int Position
        {
            get { return Value; }
            set { Value = value; }
        }
    }

    public class LabelControl : Label
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public new BorderStyles BorderStyle { get; set; }
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class SplitContainerControl : SplitContainer
    {
        public SplitContainerControl()
        {
            // The left panel keeps its width when the container is resized.
            FixedPanel = FixedPanel.Panel1;
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public new BorderStyles BorderStyle { get; set; }

        public int SplitterPosition
        {
            get { return SplitterDistance; }
            set { SplitterDistance = value; }
        }
    }
}
