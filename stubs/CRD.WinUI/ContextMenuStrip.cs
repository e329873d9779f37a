// Stand-in for the CRD.WinUI UI library: only the members OBTAFEN calls.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CRD.WinUI.Misc
{
    /// <summary>
    /// A dark context menu (its items use white text). IsMarginColor false hides the image margin.
    /// </summary>
    public class ContextMenuStrip : System.Windows.Forms.ContextMenuStrip
    {
        private bool isMarginColor = true;

        public ContextMenuStrip()
        {
            SetDarkLook();
        }

        public ContextMenuStrip(IContainer container)
            : base(container)
        {
            SetDarkLook();
        }

        public bool IsMarginColor
        {
            get { return isMarginColor; }
            set { isMarginColor = value; ShowImageMargin = value; }
        }

        private void SetDarkLook()
        {
            BackColor = Color.FromArgb(40, 40, 40);
            Renderer = new ToolStripProfessionalRenderer(new DarkColors());
        }

        private class DarkColors : ProfessionalColorTable
        {
            private static readonly Color Back = Color.FromArgb(40, 40, 40);
            private static readonly Color Selected = Color.FromArgb(80, 80, 80);
            private static readonly Color Border = Color.FromArgb(100, 100, 100);

            public override Color ToolStripDropDownBackground { get { return Back; } }
            public override Color ImageMarginGradientBegin { get { return Back; } }
            public override Color ImageMarginGradientMiddle { get { return Back; } }
            public override Color ImageMarginGradientEnd { get { return Back; } }
            public override Color MenuBorder { get { return Border; } }
            public override Color MenuItemBorder { get { return Border; } }
            public override Color MenuItemSelected { get { return Selected; } }
            public override Color MenuItemSelectedGradientBegin { get { return Selected; } }
            public override Color MenuItemSelectedGradientEnd { get { return Selected; } }
            public override Color SeparatorDark { get { return Border; } }
        }
    }
}
