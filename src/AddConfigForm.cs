/*
 * Dialog that creates a new profile: the user types a name and picks a program with btnOpen_Click,
 * which fills the path box and extracts the program's icon into a bitmap file. The user may also
 * copy an existing profile chosen from comboConfig. Load fills comboConfig from the database read
 * by XmlRW and records how many profiles exist. OK (btnSure_Click) validates the input and refuses
 * a duplicate name or a ninth profile. It then adds the entry to the command form, writes the menu
 * entry and builds the profile's XML file through WriteConfigXml before closing. The m_s fields
 * carry state between these handlers, and _mycommandFrm must be set by the caller before OK is
 * pressed.
 */
namespace OBTAFEN
{
    using CRD.WinUI.Misc;
    using ControlExs;
    using KangCtrl;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using www.galvanix.com;
    using Label = CRD.WinUI.Misc.Label;

    public class AddConfigForm : Form
    {
        private Label labIcon;
        private ImageButton btnOpen;
        private QQCheckBox chkLockConfig;
        private QQCheckBox chkCopy;
        private ImageButton btnSure;
        private PictureBox picIcon;
        private ImageButton btnClose;
        private MyComboBox comboConfig;
        private Label labName;
        private ImageButton btnCancel;
        private TextEx textBoxConfigName;
        private TextEx textBoxConfigDir;
        /// <summary>
        /// Public, and replaced by a new box for each message shown, so it holds the most recent
        /// one.
        /// </summary>
        public QQMessageBox addconfigMsgBox;
        private CommandForm commandForm;
        private IContainer components = null;
        /// <summary>
        /// One XmlRW instance serves the database read on load and the duplicate check and writes
        /// on OK; ConfigFilesNum and liConfigName are read from it after ReadDataBase.
        /// </summary>
        private XmlRW _myXml = new XmlRW();
        private Common _myCommon = new Common();
        private string m_sAppName = string.Empty;
        private string m_sAppPath = string.Empty;
        /// <summary>
        /// Flags held as "1" or "0" strings; WriteConfigXml sets them just before InitConfigArray
        /// reads them.
        /// </summary>
        private string m_sIsApp = string.Empty;
        private string m_sIsLock = string.Empty;
        private string m_sConfigIcon = string.Empty;
        private string m_sConfigName = string.Empty;
        private string m_sConfigFile = string.Empty;
        private string m_sConfigDir = string.Empty;
        /// <summary>
        /// Count of existing profiles taken on load; it is both the limit checked on OK and the
        /// slot index given to the new profile.
        /// </summary>
        private int m_nconfigfilesnum = 0;
        /// <summary>
        /// Name, file and full path of the profile to copy. They are filled on load from the first
        /// combo entry and on each selection while chkCopy is checked, and stay empty when no
        /// profile exists.
        /// </summary>
        private string m_sSeltConfigName = string.Empty;
        private string m_sSeltConfigFile = string.Empty;
        private string m_sSeltConfigDir = string.Empty;

        public AddConfigForm()
        {
            this.InitializeComponent();
            this.SetFrmStyle();
        }

        ~AddConfigForm()
        {
        }

        /// <summary>
        /// Adds the extended style bit 0x02000000 only at run time, so the designer surface is
        /// created without it.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                if (!base.DesignMode)
                {
                    cp.ExStyle |= 0x02000000;
                }
                return cp;
            }
        }

        /// <summary>
        /// SetLanguage runs first because it also sets the background image; the window region is
        /// then cut from a copy of that same current image, so shape and picture match. The list is
        /// loaded here, so m_nconfigfilesnum reflects the database as the dialog opens.
        /// </summary>
        private void AddConfigForm_Load(object sender, EventArgs e)
        {
            this.SetLanguage();
            BitmapRegion.CreateControlRegion(this, new Bitmap(FrmMain.FrmMy.CurAddConfigImg));
            this.UpdateComboConfigsList();
            base.Opacity = 0.96;
        }

        /// <summary>
        /// Passes the window handle to Common.MoveForm; labName and labIcon route their MouseDown
        /// here too, so pressing them behaves like pressing the bare form, which has no border or
        /// title bar.
        /// </summary>
        private void AddConfigForm_MouseDown(object sender, MouseEventArgs e)
        {
            this._myCommon.MoveForm(base.Handle);
        }

        /// <summary>
        /// Builds the positional value list for a profile: name, icon, program flag, program path,
        /// program name and lock flag, then fixed defaults and entries from the current language
        /// list. WriteConfigDetail and EditConfigDetail receive the entries by position, so the
        /// order must hold. Fields are read at call time, so name, icon and flags must already be
        /// set.
        /// </summary>
        private ArrayList InitConfigArray()
        {
            return new ArrayList()
            {
                this.m_sConfigName,
                this.m_sConfigIcon,
                this.m_sIsApp,
                this.m_sAppPath,
                this.m_sAppName,
                this.m_sIsLock,
                "0",
                "0 3",
                "5",
                "7",
                "0 1 2 6 7 4 5",
                FrmMain.FrmMy.liCurrentLan[47],
                FrmMain.FrmMy.liCurrentLan[48],
                FrmMain.FrmMy.liCurrentLan[49],
                FrmMain.FrmMy.liCurrentLan[56],
                FrmMain.FrmMy.liCurrentLan[57],
                FrmMain.FrmMy.liCurrentLan[51],
                FrmMain.FrmMy.liCurrentLan[52],
                FrmMain.FrmMy.liCurrentLan[0]
            };
        }

        /// <summary>
        /// Cancel writes nothing; it only closes the form, like the close button.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.btnClose_Click(sender, e);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        /// <summary>
        /// m_sAppPath and m_sAppName are set before the extension check either way, but only an
        /// accepted pick updates the path box and icon, and btnSure_Click recomputes both from the
        /// box.
        /// </summary>
        private void btnOpen_Click(object sender, EventArgs e)
        {
            FileDialog dialog = new OpenFileDialog
            {
                Title = "Open",
                Filter = "Application(*.exe)|*.exe",
                RestoreDirectory = true
            };
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                this.m_sAppPath = dialog.FileName;
                // The extension is compared in lower case, so a mixed case such as ".Exe" passes
                // too.
                string extension = Path.GetExtension(this.m_sAppPath).ToLowerInvariant();
                string[] strArray = new string[] { ".exe", ".EXE", ".lnk", ".LNK" };
                this.m_sAppName = Path.GetFileNameWithoutExtension(this.m_sAppPath);
                // A pick whose extension is neither .exe nor .lnk shows language entry 130 and
                // leaves the box and icon unchanged.
                if (((extension != strArray[0]) && (extension != strArray[1])) && ((extension != strArray[2]) && (extension != strArray[3])))
                {
                    this.addconfigMsgBox = new QQMessageBox(FrmMain.FrmMy.liCurrentLan[130], "", QQMessageBoxIcon.Question, QQMessageBoxButtons.OK);
                    this.addconfigMsgBox.ShowDialog();
                }
                else
                {
                    this.textBoxConfigDir.Text = dialog.FileName;
                    this.GetExeIcon();
                }
            }
        }

        /// <summary>
        /// Checks run in order: a copy with nothing to copy, then a blank name, an empty path or a
        /// bad file name, then a duplicate name, then the profile limit. Each failure shows a
        /// language message and keeps the dialog open, except the limit case, which also closes it;
        /// only full success writes anything.
        /// </summary>
        private void btnSure_Click(object sender, EventArgs e)
        {
            // Both flags are passed to AddConfigImg as true for every profile made here.
            bool isCurrentConfig = true;
            bool isNew = true;
            this.m_sConfigName = this.textBoxConfigName.Text;
            // The program is the one the box shows, whether it was chosen or typed; a file that
            // btnOpen_Click rejected never reaches the box.
            this.m_sAppPath = this.textBoxConfigDir.Text;
            this.m_sAppName = Path.GetFileNameWithoutExtension(this.m_sAppPath);
            // Trim is applied only for the emptiness check. The untrimmed text is used as the name
            // and the file name, so "a " and "a" give different files, and a name that can't be a
            // file name is refused here, before anything is written. A copy needs a profile to
            // copy from.
            if (this.chkCopy.Checked && (this.m_sSeltConfigDir.Length == 0))
            {
                this.addconfigMsgBox = new QQMessageBox(FrmMain.FrmMy.liCurrentLan[128], "", QQMessageBoxIcon.Question, QQMessageBoxButtons.OK);
                this.addconfigMsgBox.ShowDialog();
            }
            else if ((this.m_sConfigName.Trim().Length > 0) && (this.textBoxConfigDir.Text.Length > 0) && (this.m_sConfigName.IndexOfAny(Path.GetInvalidFileNameChars()) < 0))
            {
                this._myXml.TraversalConfigFiles(FrmMain.FrmMy.m_sDataBaseFileDir, this.m_sConfigName);
                if (!this._myXml.isSameConfigFile)
                {
                    // At most 8 profiles: with 3 existing, the new one takes slot 3; with 8
                    // existing, it is refused.
                    if (this.m_nconfigfilesnum < 8)
                    {
                        // The command form and menu entries come before the XML file is written,
                        // and WriteConfigXml then reloads the command form from that file.
                        this._mycommandFrm.AddConfigImg(this.m_nconfigfilesnum, this.m_sConfigName, this.m_sConfigIcon, isCurrentConfig, isNew);

                        this._myXml.WriteMenu(FrmMain.FrmMy.m_sDataBaseFileDir, this.m_sConfigName, this.m_sConfigIcon);
                        this.WriteConfigXml();
                        this.Close();
                    }
                    else
                    {
                        this.addconfigMsgBox = new QQMessageBox(FrmMain.FrmMy.liCurrentLan[131], "", QQMessageBoxIcon.Question, QQMessageBoxButtons.OK);
                        this.addconfigMsgBox.ShowDialog();
                        this.Close();
                    }
                }
                else
                {
                    this.addconfigMsgBox = new QQMessageBox(FrmMain.FrmMy.liCurrentLan[132], "", QQMessageBoxIcon.Question, QQMessageBoxButtons.OK);
                    this.addconfigMsgBox.ShowDialog();
                }
            }
            else
            {
                this.addconfigMsgBox = new QQMessageBox(FrmMain.FrmMy.liCurrentLan[133], "", QQMessageBoxIcon.Question, QQMessageBoxButtons.OK);
                this.addconfigMsgBox.ShowDialog();
            }
        }

        /// <summary>
        /// The combo is visible only while copying is chosen. Unchecking does not clear the m_sSelt
        /// fields, but WriteConfigXml reads them only when chkCopy is checked.
        /// </summary>
        private void chkCopy_CheckedChanged(object sender, EventArgs e)
        {
            if (this.chkCopy.Checked)
            {
                this.comboConfig.Visible = true;
            }
            else
            {
                this.comboConfig.Visible = false;
            }
        }

        /// <summary>
        /// Example: picking Game gives Game.xml under m_sXmlFolderDir, joined with a backslash.
        /// </summary>
        private void comboConfig_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.chkCopy.Checked)
            {
                this.m_sSeltConfigName = this.comboConfig.SelectedItem.ToString();
                this.m_sSeltConfigFile = this.m_sSeltConfigName + ".xml";
                this.m_sSeltConfigDir = FrmMain.FrmMy.m_sXmlFolderDir + "\\" + this.m_sSeltConfigFile;
            }
        }

        /// <summary>
        /// Reads the path from the box, not from m_sAppPath, and shows its large icon in picIcon.
        /// The bitmap is named after the program's bare name, so C:\A\app.exe and D:\B\app.exe
        /// share app.bmp, and the one saved first is used. m_sConfigIcon is GetIconASC of that file
        /// and keeps its old value until a program is picked.
        /// </summary>
        private void GetExeIcon()
        {
            www.galvanix.com.FileIcon icon = new www.galvanix.com.FileIcon(this.textBoxConfigDir.Text);
            this.picIcon.Image = icon.LargeIcon.ToBitmap();
            string path = Path.GetFileNameWithoutExtension(this.textBoxConfigDir.Text);
            string filename = Path.Combine(FrmMain.FrmMy.m_sDoubleClkFolderDir, path + ".bmp");
            // An existing bitmap with this name is kept.
            if (!File.Exists(filename))
            {
                this.picIcon.Image.Save(filename);
            }
            this.m_sConfigIcon = this._myCommon.GetIconASC(filename);
        }

        /// <summary>
        /// Labels are bold at the given size, and both check boxes use a fixed 8.5 point bold font
        /// whatever size is passed. All other controls use the given size in regular style.
        /// </summary>
        private void SetFont(float fontSize, string fontName)
        {
            this.Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.labName.Font = new Font(fontName, fontSize, FontStyle.Bold);
            this.labIcon.Font = new Font(fontName, fontSize, FontStyle.Bold);
            this.chkLockConfig.Font = new Font(fontName, 8.5f, FontStyle.Bold);
            this.chkCopy.Font = new Font(fontName, 8.5f, FontStyle.Bold);
            this.textBoxConfigName.Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.textBoxConfigDir.Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.comboConfig.Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.btnSure.Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.btnCancel.Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.btnOpen.Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, 134);
        }

        /// <summary>
        /// Called from the constructor after InitializeComponent, so these painting styles are in
        /// place before the form is first shown.
        /// </summary>
        private void SetFrmStyle()
        {
            base.SetStyle(ControlStyles.UserPaint, true);
            base.SetStyle(ControlStyles.DoubleBuffer, true);
            base.SetStyle(ControlStyles.ResizeRedraw, true);
            base.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        }

        private void SetImage()
        {
            this.BackgroundImage = FrmMain.FrmMy.CurAddConfigImg;
        }

        /// <summary>
        /// Texts come from fixed positions in the current language list; font and background then
        /// follow the current settings held by FrmMain.FrmMy.
        /// </summary>
        private void SetLanguage()
        {
            this.labName.Text = FrmMain.FrmMy.liCurrentLan[102];
            this.labIcon.Text = FrmMain.FrmMy.liCurrentLan[103];
            this.chkLockConfig.Text = FrmMain.FrmMy.liCurrentLan[106];
            this.chkCopy.Text = FrmMain.FrmMy.liCurrentLan[107];
            this.SetFont(FrmMain.FrmMy.FontSize, FrmMain.FrmMy.FontName);
            this.SetImage();
        }

        /// <summary>
        /// With zero profiles the combo and the m_sSelt fields stay empty, which makes a copy
        /// attempt fail in btnSure_Click. Setting SelectedIndex raises SelectedIndexChanged, but
        /// that handler records only while chkCopy is checked, so the first entry is recorded
        /// directly here.
        /// </summary>
        private void UpdateComboConfigsList()
        {
            this._myXml.ReadDataBase(FrmMain.FrmMy.m_sDataBaseFileDir);
            this.m_nconfigfilesnum = this._myXml.ConfigFilesNum;
            if (this.m_nconfigfilesnum > 0)
            {
                for (int i = 0; i < this.m_nconfigfilesnum; i++)
                {
                    this.comboConfig.Items.Add(this._myXml.liConfigName[i]);
                }
                this.comboConfig.SelectedIndex = 0;
                this.m_sSeltConfigName = this.comboConfig.SelectedItem.ToString();
                this.m_sSeltConfigFile = this.m_sSeltConfigName + ".xml";
                this.m_sSeltConfigDir = FrmMain.FrmMy.m_sXmlFolderDir + "\\" + this.m_sSeltConfigFile;
            }
        }

        /// <summary>
        /// Creates the profile file as name plus ".xml" in the profile folder; for example, Work
        /// gives Work.xml. The program flag is always "1" and the lock flag follows chkLockConfig.
        /// </summary>
        private void WriteConfigXml()
        {
            this.m_sConfigFile = this.m_sConfigName + ".xml";
            this.m_sConfigDir = FrmMain.FrmMy.m_sXmlFolderDir + "\\" + this.m_sConfigFile;
            this._myXml.CreateConfigXML(this.m_sConfigDir);
            if (this.chkLockConfig.Checked)
            {
                this.m_sIsApp = "1";
                this.m_sIsLock = "1";
            }
            else
            {
                this.m_sIsApp = "1";
                this.m_sIsLock = "0";
            }

            ArrayList configList = this.InitConfigArray();
            int count = configList.Count;
            string[] configValues = new string[count];
            for (int n = 0; n < count; n++)
            {
                configValues[n] = configList[n].ToString();
            }

            // A fresh profile clears the command panel and restores the default keys, which Cancel
            // then goes back to. A copied profile shows the keys and commands it inherits.
            if (!this.chkCopy.Checked)
            {
                this._myXml.WriteConfigDetail(this.m_sConfigDir, configValues);
                this._mycommandFrm.panelCommandName.Controls.Clear();
                this._mycommandFrm.RestoreKeyDefault();
                this._mycommandFrm.LoadKeys(this.m_sConfigDir);
            }
            else
            {
                // Overwrite is allowed, so the copy replaces the file CreateConfigXML just made.
                // EditConfigDetail then puts the new name, icon, program and flags into the copy.
                File.Copy(this.m_sSeltConfigDir, this.m_sConfigDir, true);
                this._myXml.EditConfigDetail(this.m_sConfigDir, configValues);
                this._mycommandFrm.panelCommandName.Controls.Clear();
                this._mycommandFrm.LoadKeys(this.m_sConfigDir);
                this._mycommandFrm.LoadCmd(this.m_sConfigDir);
            }

            // The new profile becomes the command form's selected one, and LoadSetup reads the new
            // file. The setup form is then refreshed from the command form's key data, so these
            // steps must follow the file write.
            _mycommandFrm.m_sSeltCogName = this.m_sConfigName;
            _mycommandFrm.m_sSeltCogDir = this.m_sConfigDir;
            _mycommandFrm.LoadSetup(this.m_sConfigDir);

            FrmMain.FrmMy.setupFrm.Initdata(_mycommandFrm._conKeyVar);

        }

        /// <summary>
        /// Must be assigned by the caller before OK is pressed, since btnSure_Click and
        /// WriteConfigXml both dereference it.
        /// </summary>
        public CommandForm _mycommandFrm
        {
            get { return this.commandForm; }
            set { this.commandForm = value; }
        }


        #region Windows Form Designer generated code

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// comboConfig starts hidden and is a drop-down list, so only existing profile names can be
        /// picked. The form has no border or control box, so closing goes through btnClose and
        /// moving through the MouseDown handlers.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddConfigForm));
            this.picIcon = new System.Windows.Forms.PictureBox();
            this.btnCancel = new ControlExs.ImageButton();
            this.btnSure = new ControlExs.ImageButton();
            this.comboConfig = new KangCtrl.MyComboBox();
            this.btnClose = new ControlExs.ImageButton();
            this.labName = new CRD.WinUI.Misc.Label();
            this.chkCopy = new ControlExs.QQCheckBox();
            this.labIcon = new CRD.WinUI.Misc.Label();
            this.chkLockConfig = new ControlExs.QQCheckBox();
            this.btnOpen = new ControlExs.ImageButton();
            this.textBoxConfigName = new ControlExs.TextEx();
            this.textBoxConfigDir = new ControlExs.TextEx();
            ((System.ComponentModel.ISupportInitialize)(this.picIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSure)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnClose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnOpen)).BeginInit();
            this.SuspendLayout();
            // 
            // picIcon
            // 
            this.picIcon.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.picIcon.BackColor = System.Drawing.Color.FromArgb(62, 62, 62);
            this.picIcon.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picIcon.Image = global::OBTAFEN.Properties.Resources.CofigIconBack;
            this.picIcon.Location = new System.Drawing.Point(231, 68);
            this.picIcon.Name = "picIcon";
            this.picIcon.Size = new System.Drawing.Size(44, 42);
            this.picIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picIcon.TabIndex = 55;
            this.picIcon.TabStop = false;
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnCancel.DownImage = global::OBTAFEN.Properties.Resources.CBtned;
            this.btnCancel.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnCancel.HoverImage = global::OBTAFEN.Properties.Resources.CBtning;
            this.btnCancel.IsSmall = false;
            this.btnCancel.Location = new System.Drawing.Point(286, 235);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.NormalImage = global::OBTAFEN.Properties.Resources.CBtn;
            this.btnCancel.Size = new System.Drawing.Size(83, 29);
            this.btnCancel.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.btnCancel.TabIndex = 59;
            this.btnCancel.TabStop = false;
            this.btnCancel.Tag = "8";
            this.btnCancel.ToolTipText = null;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSure
            // 
            this.btnSure.BackColor = System.Drawing.Color.Transparent;
            this.btnSure.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnSure.DownImage = global::OBTAFEN.Properties.Resources.okBtned;
            this.btnSure.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnSure.HoverImage = global::OBTAFEN.Properties.Resources.okBtning;
            this.btnSure.IsSmall = false;
            this.btnSure.Location = new System.Drawing.Point(199, 235);
            this.btnSure.Name = "btnSure";
            this.btnSure.NormalImage = global::OBTAFEN.Properties.Resources.okBtn;
            this.btnSure.Size = new System.Drawing.Size(83, 29);
            this.btnSure.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.btnSure.TabIndex = 52;
            this.btnSure.TabStop = false;
            this.btnSure.Tag = "";
            this.btnSure.ToolTipText = null;
            this.btnSure.Click += new System.EventHandler(this.btnSure_Click);
            // 
            // comboConfig
            // 
            this.comboConfig.BackColor = System.Drawing.Color.Black;
            this.comboConfig.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboConfig.DropDownHeight = 160;
            this.comboConfig.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboConfig.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.comboConfig.ForeColor = System.Drawing.Color.White;
            this.comboConfig.FormattingEnabled = true;
            this.comboConfig.IntegralHeight = false;
            this.comboConfig.Location = new System.Drawing.Point(16, 207);
            this.comboConfig.MaxDropDownItems = 10;
            this.comboConfig.Name = "comboConfig";
            this.comboConfig.Size = new System.Drawing.Size(160, 22);
            this.comboConfig.TabIndex = 4;
            this.comboConfig.Visible = false;
            this.comboConfig.SelectedIndexChanged += new System.EventHandler(this.comboConfig_SelectedIndexChanged);
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.Color.Transparent;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnClose.DownImage = global::OBTAFEN.Properties.Resources.ConfigFormClosed;
            this.btnClose.HoverImage = global::OBTAFEN.Properties.Resources.ConfigFormClosing;
            this.btnClose.IsSmall = false;
            this.btnClose.Location = new System.Drawing.Point(359, 26);
            this.btnClose.Name = "btnClose";
            this.btnClose.NormalImage = global::OBTAFEN.Properties.Resources.ConfigFormClose;
            this.btnClose.Size = new System.Drawing.Size(10, 8);
            this.btnClose.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.btnClose.TabIndex = 58;
            this.btnClose.TabStop = false;
            this.btnClose.Tag = "9";
            this.btnClose.ToolTipText = null;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // labName
            // 
            this.labName.BackColor = System.Drawing.Color.Transparent;
            this.labName.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labName.ForeColor = System.Drawing.Color.White;
            this.labName.Location = new System.Drawing.Point(25, 28);
            this.labName.Name = "labName";
            this.labName.Size = new System.Drawing.Size(322, 24);
            this.labName.TabIndex = 5;
            this.labName.Text = "请填写配置文件的名称";
            this.labName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labName.MouseDown += new System.Windows.Forms.MouseEventHandler(this.AddConfigForm_MouseDown);
            // 
            // chkCopy
            // 
            this.chkCopy.BackColor = System.Drawing.Color.Transparent;
            this.chkCopy.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.chkCopy.ForeColor = System.Drawing.Color.White;
            this.chkCopy.Location = new System.Drawing.Point(25, 171);
            this.chkCopy.Name = "chkCopy";
            this.chkCopy.Size = new System.Drawing.Size(356, 24);
            this.chkCopy.TabIndex = 3;
            this.chkCopy.Text = "复制现有配置文件";
            this.chkCopy.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.chkCopy.UseVisualStyleBackColor = false;
            this.chkCopy.CheckedChanged += new System.EventHandler(this.chkCopy_CheckedChanged);
            // 
            // labIcon
            // 
            this.labIcon.BackColor = System.Drawing.Color.Transparent;
            this.labIcon.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labIcon.ForeColor = System.Drawing.Color.White;
            this.labIcon.Location = new System.Drawing.Point(25, 89);
            this.labIcon.Name = "labIcon";
            this.labIcon.Size = new System.Drawing.Size(275, 24);
            this.labIcon.TabIndex = 6;
            this.labIcon.Text = "请选择应用程序路径";
            this.labIcon.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labIcon.MouseDown += new System.Windows.Forms.MouseEventHandler(this.AddConfigForm_MouseDown);
            // 
            // chkLockConfig
            // 
            this.chkLockConfig.BackColor = System.Drawing.Color.Transparent;
            this.chkLockConfig.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.chkLockConfig.ForeColor = System.Drawing.Color.White;
            this.chkLockConfig.Location = new System.Drawing.Point(25, 142);
            this.chkLockConfig.Name = "chkLockConfig";
            this.chkLockConfig.Size = new System.Drawing.Size(299, 24);
            this.chkLockConfig.TabIndex = 2;
            this.chkLockConfig.Text = "应用期间锁定配置文件";
            this.chkLockConfig.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.chkLockConfig.UseVisualStyleBackColor = false;
            // 
            // btnOpen
            // 
            this.btnOpen.BackColor = System.Drawing.Color.Transparent;
            this.btnOpen.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnOpen.DownImage = ((System.Drawing.Image)(resources.GetObject("btnOpen.DownImage")));
            this.btnOpen.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnOpen.HoverImage = ((System.Drawing.Image)(resources.GetObject("btnOpen.HoverImage")));
            this.btnOpen.IsSmall = false;
            this.btnOpen.Location = new System.Drawing.Point(229, 119);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnOpen.NormalImage")));
            this.btnOpen.Size = new System.Drawing.Size(45, 15);
            this.btnOpen.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.btnOpen.TabIndex = 43;
            this.btnOpen.TabStop = false;
            this.btnOpen.ToolTipText = "";
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // textBoxConfigName
            // 
            this.textBoxConfigName.BackColor = System.Drawing.Color.FromArgb(34, 34, 61);
            this.textBoxConfigName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxConfigName.ForeColor = System.Drawing.Color.White;
            this.textBoxConfigName.Location = new System.Drawing.Point(26, 55);
            this.textBoxConfigName.Name = "textBoxConfigName";
            this.textBoxConfigName.Size = new System.Drawing.Size(190, 21);
            this.textBoxConfigName.TabIndex = 60;
            // 
            // textBoxConfigDir
            // 
            this.textBoxConfigDir.BackColor = System.Drawing.Color.FromArgb(34, 34, 61);
            this.textBoxConfigDir.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxConfigDir.ForeColor = System.Drawing.Color.White;
            this.textBoxConfigDir.Location = new System.Drawing.Point(27, 115);
            this.textBoxConfigDir.Name = "textBoxConfigDir";
            this.textBoxConfigDir.Size = new System.Drawing.Size(189, 21);
            this.textBoxConfigDir.TabIndex = 61;
            // 
            // AddConfigForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(60, 60, 60);
            this.BackgroundImage = global::OBTAFEN.Properties.Resources.AddConfig;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(391, 275);
            this.ControlBox = false;
            this.Controls.Add(this.textBoxConfigDir);
            this.Controls.Add(this.textBoxConfigName);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSure);
            this.Controls.Add(this.comboConfig);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.picIcon);
            this.Controls.Add(this.labName);
            this.Controls.Add(this.chkCopy);
            this.Controls.Add(this.labIcon);
            this.Controls.Add(this.chkLockConfig);
            this.Controls.Add(this.btnOpen);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.White;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddConfigForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.AddConfigForm_Load);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.AddConfigForm_MouseDown);
            ((System.ComponentModel.ISupportInitialize)(this.picIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSure)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnClose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnOpen)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
