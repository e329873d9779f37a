/*
 * Exports the selected profile by copying its file, _mycommandFrm.m_sSeltCogDir, to the path the
 * user picks, and then closes.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ControlExs;

namespace OBTAFEN.MainConfigFileBox
{
    /// <summary>
    /// Exports the selected profile: its file is saved under a path the user picks.
    /// </summary>
    public class PutoutConfigForm : ConfigFileForm
    {
        public QQMessageBox putoutconfigMsgBox;

        protected override Image Background
        {
            get { return FrmMain.FrmMy.CurPutoutConfigImg; }
        }

        protected override int TitleEntry
        {
            get { return 109; }
        }

        protected override string ChooseFile()
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Title = "Save";
            dialog.Filter = "Profile(*.xml)|*.xml";
            // The selected profile's name plus ".xml" is offered as the file name.
            dialog.FileName = _mycommandFrm.m_sSeltCogName + ".xml";
            dialog.RestoreDirectory = true;
            return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : null;
        }

        protected override void SaveFile(string path)
        {
            // Overwrite is true, so a path typed into the text box replaces an existing file
            // without any prompt.
            File.Copy(_mycommandFrm.m_sSeltCogDir, path, true);
            Close();
        }
    }
}
