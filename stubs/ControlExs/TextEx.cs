// Stand-in for the ControlExs UI library: only the members OBTAFEN calls.
using System.Windows.Forms;

namespace ControlExs
{
    public class TextEx : TextBox
    {
    }
}
