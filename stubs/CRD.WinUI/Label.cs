// Stand-in for the CRD.WinUI UI library: only the members OBTAFEN calls.

namespace CRD.WinUI.Misc
{
    public class Label : System.Windows.Forms.Label
    {
    }
}
