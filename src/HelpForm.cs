using System.Windows.Forms;
using ControlExs;

namespace OBTAFEN
{
    /// <summary>
    /// The help window of the Help tab; FrmMain.CloseChildFrm closes it and its message box.
    /// </summary>
    public class HelpForm : Form
    {
        public QQMessageBox helpformMsgBox;
    }
}
