// Stand-in of the host framework (Utah): the host's plain Windows Forms controls.
using System.Drawing;
using System.Windows.Forms;
using Siemens.Welrator.Hmi.Utah.Common.UI.Controls.Decorator;

namespace Siemens.Welrator.Hmi.Utah.Common.UI.Controls.Decorator
{
    public enum DecoratorStyle { LineNone, LineAll }

    public enum DecoratorType { LineEdge, LineOuterEdge }
}

namespace Siemens.Welrator.Hmi.Utah.Common.UI.Controls
{
    public class CheckBox : System.Windows.Forms.CheckBox
    {
    }

    public class Label : System.Windows.Forms.Label
    {
    }

    public class Splitter : System.Windows.Forms.Splitter
    {
    }

    public class Panel : System.Windows.Forms.Panel
    {
        public BorderStyle BorderStyleFlat
        {
            get { return BorderStyle; }
            set { BorderStyle = value; }
        }

        public DecoratorStyle DecorationStyle { get; set; }
        public DecoratorType DecorationType { get; set; }
    }

    public class TreeView : System.Windows.Forms.TreeView
    {
        public DecoratorStyle DecorationStyle { get; set; }
        public DecoratorType DecorationType { get; set; }
    }

    /// <summary>A panel that draws its title above its controls.</summary>
    public class GroupPanel : Panel
    {
        public enum Style { EmbossedText }

        public enum Alignment { Bottom_Left }

        private string title;

        public string Title
        {
            get { return title; }
            set { title = value; Invalidate(); }
        }

        public bool AutoHeight { get; set; }
        public Style DrawStyle { get; set; }
        public Alignment TitleAlignment { get; set; }
        public bool TitleVisible { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (TitleVisible && title != null)
            {
                e.Graphics.DrawString(title, Font, SystemBrushes.ControlText, 2, 2);
                e.Graphics.DrawLine(SystemPens.ControlDark, 2, 18, Width - 4, 18);
            }
        }
    }
}
