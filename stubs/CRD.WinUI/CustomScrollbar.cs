// Stand-in for the CRD.WinUI UI library: only the members OBTAFEN calls.
using System.Windows.Forms;

namespace CRD.WinUI.Misc
{
    /// <summary>
    /// Only declared as a field by OBTAFEN, never created.
    /// </summary>
    public class CustomScrollbar : UserControl
    {
    }
}
