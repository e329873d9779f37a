// Stand-in for the ControlExs UI library: only the members OBTAFEN calls.
using System.Drawing;
using System.Windows.Forms;

namespace ControlExs
{
    /// <summary>
    /// A tab control without tab headers or border; the owner switches pages with SelectedTab.
    /// The headers are squeezed to nothing and the pages fill the whole control.
    /// </summary>
    public class TabControlEx : TabControl
    {
        public TabControlEx()
        {
            Appearance = TabAppearance.FlatButtons;
            ItemSize = new Size(0, 1);
            SizeMode = TabSizeMode.Fixed;
        }

        public override Rectangle DisplayRectangle
        {
            get { return new Rectangle(0, 0, Width, Height); }
        }
    }
}
