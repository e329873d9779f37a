/*
 * A borderless dialog base for profile file operations, in which each subclass supplies the
 * background image, the language entry of the label, the file chooser and the action. On load it
 * takes its image, region, label text and fonts from FrmMain.FrmMy. The browse button fills the
 * text box with the chosen path, and OK passes the trimmed path to SaveFile only when it is not
 * empty. Cancel and the close button both just close the form. A mouse down on the form or on the
 * label drags the window through Common.MoveForm.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ControlExs;

namespace OBTAFEN.MainConfigFileBox
{
    /// <summary>
    /// The shared layout of the profile import and export dialogs: a label, the file path with a
    /// browse button, OK and Cancel. ChooseFile asks for the path, SaveFile does the work.
    /// </summary>
    public abstract class ConfigFileForm : Form
    {
        protected CRD.WinUI.Misc.Label labTitle;
        protected TextEx textBoxFile;
        protected ImageButton btnOpen;
        protected ImageButton btnSure;
        protected ImageButton btnCancel;
        protected ImageButton btnClose;
        protected XmlRW _myXml = new XmlRW();
        protected Common _myCommon = new Common();

        /// <summary>
        /// Nothing here assigns this, so the opener must set it before browse or OK is used,
        /// because the subclasses dereference it there.
        /// </summary>
        public CommandForm _mycommandFrm { get; set; }

        protected ConfigFileForm()
        {
            InitializeComponent();
            SetStyle(ControlStyles.UserPaint | ControlStyles.DoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
        }

        /// <summary>
        /// The background image and the language entry of the label.
        /// </summary>
        protected abstract Image Background { get; }
        protected abstract int TitleEntry { get; }
        /// <summary>
        /// Asks for the file; null when the dialog is cancelled.
        /// </summary>
        protected abstract string ChooseFile();
        /// <summary>
        /// OK never closes the form itself, so each SaveFile decides whether the dialog closes or
        /// stays open after its work or refusal.
        /// </summary>
        protected abstract void SaveFile(string path);

        private void ConfigFileForm_Load(object sender, EventArgs e)
        {
            BackgroundImage = Background;
            BitmapRegion.CreateControlRegion(this, new Bitmap(Background));
            labTitle.Text = FrmMain.FrmMy.liCurrentLan[TitleEntry];
            Font = new Font(FrmMain.FrmMy.FontName, FrmMain.FrmMy.FontSize, FontStyle.Regular, GraphicsUnit.Point, 134);
            labTitle.Font = new Font(FrmMain.FrmMy.FontName, FrmMain.FrmMy.FontSize, FontStyle.Bold);
            Opacity = 0.96;
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            string path = ChooseFile();
            // A cancelled dialog returns null and leaves any earlier path in the text box.
            if (path != null)
            {
                textBoxFile.Text = path;
            }
        }

        private void btnSure_Click(object sender, EventArgs e)
        {
            // A blank or whitespace-only path does nothing; otherwise the trimmed text is passed,
            // so " a.xml " becomes "a.xml".
            if (textBoxFile.Text.Trim().Length > 0)
            {
                SaveFile(textBoxFile.Text.Trim());
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Shared by the Cancel and the close buttons, which both just close without any
            // action.
            Close();
        }

        private void ConfigFileForm_MouseDown(object sender, MouseEventArgs e)
        {
            // The form and the label both route MouseDown here, so dragging on the label also
            // moves the window.
            _myCommon.MoveForm(Handle);
        }

        /// <summary>
        /// Each button takes its size from the normal image so it matches its bitmap, and TabStop
        /// is off so the buttons are skipped by the Tab key.
        /// </summary>
        private static ImageButton NewButton(Image normal, Image hover, Image down, Point location, EventHandler click)
        {
            ImageButton button = new ImageButton();
            button.BackColor = Color.Transparent;
            button.NormalImage = normal;
            button.HoverImage = hover;
            button.DownImage = down;
            button.Location = location;
            button.Size = normal.Size;
            button.TabStop = false;
            button.Click += click;
            return button;
        }

        /// <summary>
        /// Controls sit at fixed pixel positions, and AutoScaleMode None keeps them there to line
        /// up with the 390 by 278 background image.
        /// </summary>
        private void InitializeComponent()
        {
            labTitle = new CRD.WinUI.Misc.Label();
            textBoxFile = new TextEx();
            btnOpen = NewButton(OBTAFEN.Properties.Resources.DefaultBtn, OBTAFEN.Properties.Resources.DefaultBtning, OBTAFEN.Properties.Resources.DefaultBtnend, new Point(250, 80), btnOpen_Click);
            btnSure = NewButton(OBTAFEN.Properties.Resources.okBtn, OBTAFEN.Properties.Resources.okBtning, OBTAFEN.Properties.Resources.okBtned, new Point(199, 235), btnSure_Click);
            btnCancel = NewButton(OBTAFEN.Properties.Resources.CBtn, OBTAFEN.Properties.Resources.CBtning, OBTAFEN.Properties.Resources.CBtned, new Point(286, 235), btnClose_Click);
            btnClose = NewButton(OBTAFEN.Properties.Resources.ConfigFormClose, OBTAFEN.Properties.Resources.ConfigFormClosing, OBTAFEN.Properties.Resources.ConfigFormClosed, new Point(359, 26), btnClose_Click);
            btnOpen.Text = "...";
            labTitle.BackColor = Color.Transparent;
            labTitle.ForeColor = Color.White;
            labTitle.Location = new Point(25, 40);
            labTitle.Size = new Size(330, 24);
            labTitle.TextAlign = ContentAlignment.MiddleLeft;
            labTitle.MouseDown += ConfigFileForm_MouseDown;
            textBoxFile.BackColor = Color.FromArgb(34, 34, 61);
            textBoxFile.BorderStyle = BorderStyle.FixedSingle;
            textBoxFile.ForeColor = Color.White;
            textBoxFile.Location = new Point(26, 80);
            textBoxFile.Size = new Size(215, 21);
            AutoScaleMode = AutoScaleMode.None;
            BackColor = Color.FromArgb(60, 60, 60);
            BackgroundImageLayout = ImageLayout.None;
            ClientSize = new Size(390, 278);
            ControlBox = false;
            Controls.AddRange(new Control[] { labTitle, textBoxFile, btnOpen, btnSure, btnCancel, btnClose });
            DoubleBuffered = true;
            ForeColor = Color.White;
            FormBorderStyle = FormBorderStyle.None;
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Load += ConfigFileForm_Load;
            MouseDown += ConfigFileForm_MouseDown;
        }
    }
}
