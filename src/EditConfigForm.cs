/*
 * Edits one saved profile: the argument constructor loads the caller's values into the boxes, and
 * Load applies the current language, fonts, skin and a bitmap-shaped window region. Picking a
 * program with btnOpen replaces the path and, through GetExeIcon, the stored icon. btnSure_Click
 * checks the name and path, then WriteConfigXml rewrites or renames the profile's XML file,
 * updates the menu entry in the database file and refreshes one of seven buttons on the owning
 * CommandForm. The fields kept from opening (surecfgName, surecfgDirEx, originalName) decide
 * whether a save is a rename. _mycommandFrm and FrmMain.FrmMy must be set before the form is used.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using OBTAFEN.Properties;
using System.IO;
using www.galvanix.com;
using ControlExs;

namespace OBTAFEN
{
    public partial class EditConfigForm : Form
    {
        /// <summary>
        /// Holds the most recent warning box; a new one is created for each warning shown.
        /// </summary>
        public QQMessageBox editconfigMsgBox;

        // 声明与数据库交互类的实例
        XmlRW myXml = new XmlRW();

        /// <summary>
        /// WriteConfigXml uses this form without a null check, so the caller must assign it before
        /// OK can save.
        /// </summary>
        public CommandForm _mycommandFrm { get; set; }

        Common myCommon = new Common();

        //  配置文件图标、配置文件名称、配置文件、配置文件的路径
        public string m_sConfigIcon = string.Empty, m_sConfigName = string.Empty, m_sConfigFile = string.Empty, m_sConfigDir = string.Empty;
        /// <summary>
        /// surecfgName and surecfgDirEx are the name and XML path at opening; WriteConfigXml
        /// compares the new name with surecfgName to choose between a rename and an in-place edit.
        /// </summary>
        private string surecfgName = string.Empty, surecfgIcon = string.Empty, surecfgDirEx = string.Empty;
        private bool m_bCurrentConfig = false;
        //false--没有选择默认正在执行的配置文件；True--已经选择了当前正在执行的配置文件
        private string isapp = string.Empty, appName = string.Empty, appPath = string.Empty, islock = string.Empty;
        /// <summary>
        /// Selects which of the seven profile buttons is refreshed after saving; only 1 to 7 match
        /// a case.
        /// </summary>
        private int configIndex = 0;
        /// <summary>
        /// Becomes false only when a different profile already owns the chosen file name.
        /// </summary>
        private bool isUpdate = true;
        /// <summary>
        /// Name as it stood when the form loaded, trimmed; a name clash with this name is allowed.
        /// </summary>
        private string originalName = string.Empty;

        public EditConfigForm()
        {
            // Controls must exist before SetFrmStyle and the argument constructor touch them.
            InitializeComponent();
            SetFrmStyle();
        }
        ~EditConfigForm()
        {
        }

        /// <summary>
        /// Only the exact string "1" checks the lock box; any other value, null included, clears
        /// it.
        /// </summary>
        public EditConfigForm(int index, bool isapp, string ConfigName, string apppath, string appname, string ConfigIcon,
            string islock, bool isCurrentConfig)
            : this()
        {
            if (islock == "1")
            {
                chkLockConfig.Checked = true;
            }
            else
            {
                chkLockConfig.Checked = false;
            }
            configIndex = index;
            textBoxConfigName.Text = ConfigName;
            surecfgName = textBoxConfigName.Text;
            textBoxConfigDir.Text = apppath;
            appPath = textBoxConfigDir.Text;
            // For a name "Game" and XML folder "D:\cfg" this gives "D:\cfg\Game.xml", the file a
            // rename copies from and then deletes.
            surecfgDirEx = FrmMain.FrmMy.m_sXmlFolderDir + "\\" + surecfgName + ".xml";
            // The passed icon stays in m_sConfigIcon unless a new program is picked.
            picIcon.Image = myCommon.LoadConfigIcon(ConfigIcon);
            surecfgIcon = ConfigIcon;
            m_sConfigIcon = surecfgIcon;
            appName = appname;
            m_bCurrentConfig = isCurrentConfig;
        }

        //  设置Form的主题样式
        void SetFrmStyle()
        {
            // These styles make the form paint itself, buffered and fully redrawn on resize, which
            // suits the skinned background.
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        }

        // 设置Form的外观的属性
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                if (!DesignMode)
                {
                    // WS_EX_COMPOSITED paints the form and its children together, double-buffered;
                    // it is left off in the designer.
                    cp.ExStyle |= 0x02000000;
                }
                return cp;
            }
        }

        private void EditConfigForm_Load(object sender, EventArgs e)
        {
            // Read here rather than in the constructor, so it reflects the name the constructor
            // put in the box.
            originalName = textBoxConfigName.Text.Trim();
            SetLanguage();
            // The window's shape follows a copy of this bitmap; the outer bitmap is disposed when
            // the using block ends.
            using (Bitmap skin = Resources.AddConfig)
                BitmapRegion.CreateControlRegion(this, new Bitmap(skin));
            Opacity = 0.96;
        }

        //  获取应用程序的图标文件ASC编码
        void GetExeIcon()
        {
            // Reads the icon of whatever path the box holds, so the box must already show the new
            // program.
            FileIcon fileIcon = new FileIcon(textBoxConfigDir.Text);
            picIcon.Image = fileIcon.LargeIcon.ToBitmap();

            string iName = Path.GetFileNameWithoutExtension(textBoxConfigDir.Text);
            string iconDir = Path.Combine(FrmMain.FrmMy.m_sDoubleClkFolderDir, iName + ".bmp");
            // The icon is saved as a .bmp named after the executable, e.g. "C:\Apps\game.exe"
            // gives "game.bmp" in the double-click folder. The stored profile icon is the encoded
            // form of that file. An existing bitmap with this name is kept.
            if (!File.Exists(iconDir)) picIcon.Image.Save(iconDir);
            // Replaces the icon that WriteConfigXml stores and shows on the profile button.
            m_sConfigIcon = myCommon.GetIconASC(iconDir);
        }

        //  将配置文件的信息写入到xml文件中
        void WriteConfigXml()
        {
            // 根据文本框中输入的配置文件名来设置程序中需要的一些属性
            string[] msgs = new string[4];
            // For a name "Work" this is "Work.xml" inside FrmMain's XML folder.
            m_sConfigFile = m_sConfigName + ".xml";
            m_sConfigDir = FrmMain.FrmMy.m_sXmlFolderDir + "\\" + m_sConfigFile;
            isapp = "1";
            if (chkLockConfig.Checked)
            {
                islock = "1";
            }
            else
            {
                islock = "0";
            }
            // Field order passed to EditConfigDetail: name, icon, app flag, program path, program
            // name, lock flag.
            string[] msg = { m_sConfigName, m_sConfigIcon, isapp, appPath, appName, islock };
            if (surecfgName != m_sConfigName)
            {
                // Copy, edit the copy, then delete the old file: the old content survives until
                // the new file is written. Copy overwrites any file already at the new path.
                File.Copy(surecfgDirEx, m_sConfigDir, true);
                myXml.EditConfigDetail(m_sConfigDir, msg);
                File.Delete(surecfgDirEx);
                _mycommandFrm.m_sSeltCogName = m_sConfigName;
                _mycommandFrm.m_sSeltCogDir = m_sConfigDir;
                if (m_bCurrentConfig)                //判断当前配置文件是否是正在使用当中的配置文件
                    msgs[0] = msg[0];
                else
                    msgs[0] = myXml.ReadDataBase(_mycommandFrm.m_sDataBaseDir);  //正在使用中的配置文件的名称
                msgs[1] = surecfgName;                //需要修改的配置文件
                msgs[2] = m_sConfigName;                //修改后的配置文件
                msgs[3] = m_sConfigIcon;                //修改后的配置文件图标

                // Both branches send the same four-item array; only how msgs[0] is chosen differs.
                myXml.EditMenu(FrmMain.FrmMy.m_sDataBaseFileDir, msgs, m_bCurrentConfig, true);
            }
            else
            {
                _mycommandFrm.m_sSeltCogName = m_sConfigName;
                _mycommandFrm.m_sSeltCogDir = m_sConfigDir;
                myXml.EditConfigDetail(m_sConfigDir, msg);
                // When the name is unchanged, the in-use profile name is always read from the
                // database file, whether or not this profile is current.
                msgs[0] = myXml.ReadDataBase(_mycommandFrm.m_sDataBaseDir);  //正在使用中的配置文件的名称
                msgs[1] = surecfgName;                //需要修改的配置文件
                msgs[2] = m_sConfigName;                //修改后的配置文件
                msgs[3] = m_sConfigIcon;                //修改后的配置文件图标

                myXml.EditMenu(FrmMain.FrmMy.m_sDataBaseFileDir, msgs, m_bCurrentConfig, true);
            }

            // 将修改后的配置文件的图标表示到配置文件按钮中
            switch (configIndex)
            {
                // Each case sets the button's tooltip to the new name and its background to the
                // decoded icon.
                case 1:
                    _mycommandFrm.configOne.ToolTipText = m_sConfigName;
                    _mycommandFrm.configOne.BackgroundImage = myCommon.LoadConfigIcon(m_sConfigIcon);
                    break;
                case 2:
                    _mycommandFrm.configTwo.ToolTipText = m_sConfigName;
                    _mycommandFrm.configTwo.BackgroundImage = myCommon.LoadConfigIcon(m_sConfigIcon);
                    break;
                case 3:
                    _mycommandFrm.configThree.ToolTipText = m_sConfigName;
                    _mycommandFrm.configThree.BackgroundImage = myCommon.LoadConfigIcon(m_sConfigIcon);
                    break;
                case 4:
                    _mycommandFrm.configFour.ToolTipText = m_sConfigName;
                    _mycommandFrm.configFour.BackgroundImage = myCommon.LoadConfigIcon(m_sConfigIcon);
                    break;
                case 5:
                    _mycommandFrm.configFive.ToolTipText = m_sConfigName;
                    _mycommandFrm.configFive.BackgroundImage = myCommon.LoadConfigIcon(m_sConfigIcon);
                    break;
                case 6:
                    _mycommandFrm.configSix.ToolTipText = m_sConfigName;
                    _mycommandFrm.configSix.BackgroundImage = myCommon.LoadConfigIcon(m_sConfigIcon);
                    break;
                case 7:
                    _mycommandFrm.configSeven.ToolTipText = m_sConfigName;
                    _mycommandFrm.configSeven.BackgroundImage = myCommon.LoadConfigIcon(m_sConfigIcon);
                    break;
            }
        }

        // 打开新的应用程序
        void btnOpen_Click(object sender, EventArgs e)
        {
            FileDialog fileDialog = new OpenFileDialog();
            fileDialog.Title = "Open";
            fileDialog.Filter = "Application(*.exe)|*.exe";
            // RestoreDirectory puts the working directory back after the dialog closes.
            fileDialog.RestoreDirectory = true;
            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                // appPath and appName are updated before the extension is checked. A rejected
                // choice never reaches the text box, and btnSure_Click saves the box's path.
                appPath = fileDialog.FileName;

                string appType = Path.GetExtension(appPath).ToLowerInvariant();
                // The extension is compared in lower case, so a mixed case such as ".Exe" passes.
                string[] types = { ".exe", ".EXE", ".lnk", ".LNK" };

                appName = Path.GetFileNameWithoutExtension(appPath);
                // Shortcuts (.lnk) are also accepted here, though the filter lists only .exe;
                // other extensions show language text 130.
                if (appType != types[0] && appType != types[1] && appType != types[2] && appType != types[3])
                {
                    editconfigMsgBox = new QQMessageBox(FrmMain.FrmMy.liCurrentLan[130], "", QQMessageBoxIcon.Warning,
            QQMessageBoxButtons.OK);
                    editconfigMsgBox.ShowDialog();
                }
                else
                {
                    textBoxConfigDir.Text = fileDialog.FileName;    //将新的程序路径重新赋值并显示在程序界面中
                    // Called only after the text box is updated, because GetExeIcon reads the path
                    // from it.
                    GetExeIcon();
                }
            }
        }

        // 确定按钮的点击事件
        void btnSure_Click(object sender, EventArgs e)
        {
            // The name is used untrimmed for the path and the clash test, so spaces at the ends
            // become part of the file name.
            m_sConfigName = textBoxConfigName.Text;
            // The program is the one the box shows, whether it was chosen or typed.
            appPath = textBoxConfigDir.Text;
            appName = Path.GetFileNameWithoutExtension(appPath);
            string filePath = string.Empty;

            // 当前配置的相应路径
            if (myCommon.IsHighSystemVersion())
                filePath = myCommon.UserXMLFolderDir + "\\" + m_sConfigName + ".xml";
            else
                filePath = myCommon.XMLFolderDir + "\\" + m_sConfigName + ".xml";

            // Reset on each click so that a clash found on an earlier attempt does not block a
            // later one.
            isUpdate = true;
            // 检测当前设置的配置文件的名字是否在系统中已经存在
            if (File.Exists(filePath))
            {
                // The file exists: blocked unless it is this profile's own name from when it was
                // opened.
                isUpdate = false;

                //此时如果与原始配置文件的名子相同，则允许修改
                if (m_sConfigName == originalName)
                {
                    isUpdate = true;
                }
            }

            // 如果配置文件的信息都是有的, 执行下面的操作
            // A name that can't be a file name is refused like an empty one.
            if (m_sConfigName.Trim().Length > 0 && textBoxConfigDir.Text.Length > 0 && isUpdate && m_sConfigName.IndexOfAny(Path.GetInvalidFileNameChars()) < 0)
            {
                // WriteConfigXml runs before Close, so the owning form is updated before this one
                // goes away.
                isUpdate = true;
                WriteConfigXml();
                Close();
            }
            else
            {
                // A name already in use gets its own message; otherwise a name or program is missing.
                editconfigMsgBox = new QQMessageBox(FrmMain.FrmMy.liCurrentLan[isUpdate ? 133 : 132], "", QQMessageBoxIcon.Warning, QQMessageBoxButtons.OK);
                editconfigMsgBox.ShowDialog();
            }
        }

        /// <summary>
        /// Shared by the close and cancel buttons; it closes without saving anything.
        /// </summary>
        void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void EditConfigForm_MouseDown(object sender, MouseEventArgs e)
        {
            // The form has no border or title bar, so dragging anywhere on it moves the window
            // through its handle.
            myCommon.MoveForm(Handle);
        }

        #region 设置配置面板皮肤和语言字体方法

        void SetImage()
        {
            this.BackgroundImage = FrmMain.FrmMy.CurEditConfigImg;
        }

        /// <summary>
        /// Charset 134 is GB2312; the check box keeps a fixed 8.5 point size whatever fontSize is
        /// passed.
        /// </summary>
        void SetFont(float fontSize, string fontName)
        {
            this.Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, 134);
            labName.Font = new Font(fontName, fontSize, FontStyle.Bold);
            labIcon.Font = new Font(fontName, fontSize, FontStyle.Bold);
            chkLockConfig.Font = new Font(fontName, 8.5f, FontStyle.Bold);
            textBoxConfigName.Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, 134);
            textBoxConfigDir.Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, 134);
            btnSure.Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, 134);
            btnCancel.Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, 134);
            btnOpen.Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, 134);
        }

        /// <summary>
        /// Runs from Load, so labels, fonts and skin follow the language and settings current when
        /// the form opens.
        /// </summary>
        void SetLanguage()
        {
            labName.Text = FrmMain.FrmMy.liCurrentLan[102];
            labIcon.Text = FrmMain.FrmMy.liCurrentLan[103];
            chkLockConfig.Text = FrmMain.FrmMy.liCurrentLan[106];

            SetFont(FrmMain.FrmMy.FontSize, FrmMain.FrmMy.FontName);
            SetImage();
        }

        #endregion
    }
}
