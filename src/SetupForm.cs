/*
 * Keeps the profile's setup values in an int array indexed by KeyVar casts, which the track bars
 * and the text box update as they change. The wheel mode is not in that array; it lives in
 * FrmMain.FrmMy.wheelvalue, where 1 means page scrolling and anything else means lines. The
 * constructor reads FrmMain.FrmMy.commandFrm._conKeyVar, so the main window and its command form
 * must exist before this control is created. Labels, fonts and the background image are set at
 * Load.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ControlExs;

namespace OBTAFEN
{
    /// <summary>
    /// The Setup tab: mouse speed, wheel lines or page scrolling, and double-click speed.
    /// SetupData mirrors CommandForm._conKeyVar; Apply and OK on the main window copy it over
    /// _conKeyVar (ApplyOkPro), apply it (OrderMouse) and save it (SaveFile).
    /// </summary>
    public class SetupForm : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// This is a separate copy made by ToArray, so edits here leave _conKeyVar untouched until
        /// they are applied.
        /// </summary>
        public int[] SetupData;
        /// <summary>
        /// The wheel's line count, which CommandForm.OrderMouse parses.
        /// </summary>
        public TextEx textBox;
        private CRD.WinUI.Misc.Label labTracking;
        private CRD.WinUI.Misc.Label labWheel;
        private CRD.WinUI.Misc.Label labDbclick;
        private TrackBar trackTracking;
        private TrackBar trackDbclick;
        private QQRadioButton rbtnLines;
        private QQRadioButton rbtnPage;
        private Common _myCommon = new Common();

        public SetupForm()
        {
            InitializeComponent();
            SetStyle(ControlStyles.UserPaint | ControlStyles.DoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
            // FrmMain.FrmMy.commandFrm must already be built here, with _conKeyVar long enough for
            // every KeyVar index used below.
            Initdata(FrmMain.FrmMy.commandFrm._conKeyVar);
        }

        /// <summary>
        /// Takes the values of the loaded profile and shows them.
        /// </summary>
        public void Initdata(List<int> conKeyVar)
        {
            SetupData = conKeyVar.ToArray();
            ShowData();
        }

        /// <summary>
        /// Puts back a new profile's values: tracking 5, wheel by lines with 3 lines, double-click 7.
        /// </summary>
        public void RestoreSetupDefault()
        {
            SetupData[(int)KeyVar.Tracking] = 5;
            SetupData[(int)KeyVar.Wheel] = 3;
            SetupData[(int)KeyVar.Dbclick] = 7;
            // A wheelvalue of 0 makes ShowData check the lines button.
            FrmMain.FrmMy.wheelvalue = 0;
            ShowData();
        }

        /// <summary>
        /// Reloads the setup from the profile file, dropping the changes not applied.
        /// </summary>
        public void LoadCurSetup(string profileFile)
        {
            // LoadSetup refills _conKeyVar from the file, and Initdata then copies it again so the
            // array matches the file.
            FrmMain.FrmMy.commandFrm.LoadSetup(profileFile);
            Initdata(FrmMain.FrmMy.commandFrm._conKeyVar);
        }

        private void ShowData()
        {
            int tracking = SetupData[(int)KeyVar.Tracking];
            int dbclick = SetupData[(int)KeyVar.Dbclick];
            // Values are clamped to the bar range of 1 to 10, so a stored 0 shows as 1 and 15
            // shows as 10.
            trackTracking.Value = Math.Max(trackTracking.Minimum, Math.Min(trackTracking.Maximum, tracking));
            trackDbclick.Value = Math.Max(trackDbclick.Minimum, Math.Min(trackDbclick.Maximum, dbclick));
            // Setting Value fires ValueChanged, which writes the clamped value into SetupData, so
            // the raw values are put back; a stored 15 stays 15 even though the bar shows 10.
            SetupData[(int)KeyVar.Tracking] = tracking;
            SetupData[(int)KeyVar.Dbclick] = dbclick;
            textBox.Text = SetupData[(int)KeyVar.Wheel].ToString();
            // Only a wheelvalue of 1 checks page; rbtnLines is set as its opposite so that exactly
            // one of the two shows as checked.
            rbtnPage.Checked = FrmMain.FrmMy.wheelvalue == 1;
            rbtnLines.Checked = !rbtnPage.Checked;
        }

        private void trackTracking_ValueChanged(object sender, EventArgs e)
        {
            SetupData[(int)KeyVar.Tracking] = trackTracking.Value;
        }

        private void trackDbclick_ValueChanged(object sender, EventArgs e)
        {
            SetupData[(int)KeyVar.Dbclick] = trackDbclick.Value;
        }

        private void textBox_TextChanged(object sender, EventArgs e)
        {
            int lines;
            // Text that is empty or not a number keeps the last valid count, so "3a" leaves 3;
            // while "12" is typed, 1 is stored first and then 12.
            if (int.TryParse(textBox.Text, out lines))
            {
                SetupData[(int)KeyVar.Wheel] = lines;
            }
        }

        private void rbtnPage_CheckedChanged(object sender, EventArgs e)
        {
            // Only rbtnPage has a handler, so unchecking it is what sets wheelvalue back to 0 for
            // lines.
            FrmMain.FrmMy.wheelvalue = rbtnPage.Checked ? 1 : 0;
        }

        private void SetupForm_Load(object sender, EventArgs e)
        {
            SetLanguage();
        }

        private void SetupForm_MouseDown(object sender, MouseEventArgs e)
        {
            // Moves the main window rather than this control, because the tab sits inside that
            // window.
            _myCommon.MoveForm(FrmMain.FrmMy.Handle);
        }

        private void SetFont(float fontSize, string fontName)
        {
            Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, 134);
            // The labels use a fixed 12-point bold font, whatever fontSize is passed.
            labTracking.Font = new Font(fontName, 12F, FontStyle.Bold);
            labWheel.Font = new Font(fontName, 12F, FontStyle.Bold);
            labDbclick.Font = new Font(fontName, 12F, FontStyle.Bold);
        }

        private void SetLanguage()
        {
            labTracking.Text = FrmMain.FrmMy.liCurrentLan[163];
            labWheel.Text = FrmMain.FrmMy.liCurrentLan[166];
            rbtnLines.Text = FrmMain.FrmMy.liCurrentLan[167];
            rbtnPage.Text = FrmMain.FrmMy.liCurrentLan[168];
            labDbclick.Text = FrmMain.FrmMy.liCurrentLan[169];
            // The body text gets a fixed 10 points here, not FrmMain.FrmMy.FontSize, which
            // ConfigFileForm uses.
            SetFont(10.0F, FrmMain.FrmMy.FontName);
            // Replaces the default background set in InitializeComponent with the current image
            // from the main window.
            BackgroundImage = FrmMain.FrmMy.CurHelptabBack;
        }

        private static CRD.WinUI.Misc.Label NewLabel(int y)
        {
            CRD.WinUI.Misc.Label label = new CRD.WinUI.Misc.Label();
            label.BackColor = Color.Transparent;
            label.ForeColor = Color.White;
            label.Location = new Point(35, y);
            label.Size = new Size(330, 24);
            return label;
        }

        private static TrackBar NewTrackBar(int y, EventHandler valueChanged)
        {
            TrackBar track = new TrackBar();
            // This 1 to 10 range is the one ShowData clamps stored values to.
            track.Minimum = 1;
            track.Maximum = 10;
            track.Location = new Point(35, y);
            track.Size = new Size(330, 45);
            track.ValueChanged += valueChanged;
            return track;
        }

        private void InitializeComponent()
        {
            labTracking = NewLabel(40);
            trackTracking = NewTrackBar(70, trackTracking_ValueChanged);
            labWheel = NewLabel(140);
            rbtnLines = new QQRadioButton();
            rbtnLines.BackColor = Color.Transparent;
            rbtnLines.ForeColor = Color.White;
            rbtnLines.Location = new Point(35, 170);
            rbtnLines.Size = new Size(200, 24);
            textBox = new TextEx();
            textBox.BackColor = Color.FromArgb(34, 34, 61);
            textBox.BorderStyle = BorderStyle.FixedSingle;
            textBox.ForeColor = Color.White;
            textBox.Location = new Point(240, 171);
            textBox.Size = new Size(50, 21);
            textBox.TextChanged += textBox_TextChanged;
            rbtnPage = new QQRadioButton();
            rbtnPage.BackColor = Color.Transparent;
            rbtnPage.ForeColor = Color.White;
            rbtnPage.Location = new Point(35, 200);
            rbtnPage.Size = new Size(300, 24);
            rbtnPage.CheckedChanged += rbtnPage_CheckedChanged;
            labDbclick = NewLabel(260);
            trackDbclick = NewTrackBar(290, trackDbclick_ValueChanged);
            AutoScaleMode = AutoScaleMode.None;
            BackColor = Color.Black;
            BackgroundImage = OBTAFEN.Properties.Resources.HelptabBack;
            BackgroundImageLayout = ImageLayout.None;
            Controls.AddRange(new Control[] { labTracking, trackTracking, labWheel, rbtnLines, textBox, rbtnPage, labDbclick, trackDbclick });
            DoubleBuffered = true;
            ForeColor = Color.White;
            Name = "SetupForm";
            Size = new Size(765, 516);
            Load += SetupForm_Load;
            MouseDown += SetupForm_MouseDown;
        }
    }
}
