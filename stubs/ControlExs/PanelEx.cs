// Stand-in for the ControlExs UI library: only the members OBTAFEN calls.
using System.Windows.Forms;

namespace ControlExs
{
    /// <summary>
    /// A plain double-buffered panel.
    /// </summary>
    public class PanelEx : Panel
    {
        public PanelEx()
        {
            DoubleBuffered = true;
        }
    }
}
