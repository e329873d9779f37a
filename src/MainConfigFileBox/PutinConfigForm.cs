/*
 * Imports a profile by reading its name and icon through XmlRW and then checking the database for
 * a profile of the same name and for the number of profiles. Empty names and duplicates are
 * refused with a message and the dialog stays open. At the limit the dialog also closes. An
 * accepted file is copied into the XML folder, recorded with WriteMenu and added to the command
 * form's icons.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ControlExs;

namespace OBTAFEN.MainConfigFileBox
{
    /// <summary>
    /// Imports a profile file exported earlier: it is copied into the XML folder under its
    /// profile name, added to the database and shown in the next free icon slot.
    /// </summary>
    public class PutinConfigForm : ConfigFileForm
    {
        public QQMessageBox putinconfigMsgBox;

        protected override Image Background
        {
            get { return FrmMain.FrmMy.CurPutinConfigImg; }
        }

        protected override int TitleEntry
        {
            get { return 108; }
        }

        protected override string ChooseFile()
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Title = "Open";
            dialog.Filter = "Profile(*.xml)|*.xml";
            dialog.RestoreDirectory = true;
            return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : null;
        }

        protected override void SaveFile(string path)
        {
            string configName;
            string configIcon;
            try
            {
                _myXml.ReadConfigDetail(path);
                configName = _myXml.liConfigDetail[(int)ConfigInfo.configName];
                configIcon = _myXml.liConfigDetail[(int)ConfigInfo.configIcon];
            }
            catch (Exception)
            {
                configName = string.Empty;
                configIcon = string.Empty;
            }
            if (configName.Trim().Length == 0)
            {
                ShowMessage(110);
                return;
            }
            string dataBase = FrmMain.FrmMy.m_sDataBaseFileDir;
            // This call must run first, because the checks below read isSameConfigFile and
            // ConfigFilesNum from _myXml after it.
            _myXml.TraversalConfigFiles(dataBase, configName);
            if (_myXml.isSameConfigFile)
            {
                ShowMessage(132);
                return;
            }
            // A count of 7 passes, while 8 or more refuses the import and closes the dialog,
            // unlike the two refusals above.
            if (_myXml.ConfigFilesNum >= 8)
            {
                ShowMessage(131);
                Close();
                return;
            }
            // The profile name is used directly as the file name, and overwrite is true, so a file
            // of that name already in the XML folder is replaced.
            File.Copy(path, FrmMain.FrmMy.m_sXmlFolderDir + "\\" + configName + ".xml", true);
            _myXml.WriteMenu(dataBase, configName, configIcon);
            // ConfigFilesNum is read after WriteMenu and passed as the slot index for the new
            // icon.
            _mycommandFrm.AddConfigImg(_myXml.ConfigFilesNum, configName, configIcon, false, false);
            Close();
        }

        private void ShowMessage(int entry)
        {
            putinconfigMsgBox = new QQMessageBox(FrmMain.FrmMy.liCurrentLan[entry], "", QQMessageBoxIcon.Warning, QQMessageBoxButtons.OK);
            putinconfigMsgBox.ShowDialog();
        }
    }
}
