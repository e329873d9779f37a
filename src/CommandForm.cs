/*
 * Implements a mouse-button mapping page as a user control. The middle, G1 and G2 buttons show the
 * names of the commands assigned to them. A lower-left panel holds one button per saved command,
 * and a lower-right panel holds up to eight configuration slots. The selected configuration's XML
 * file, read and written through XmlRW, supplies key names, key codes, commands and setup values.
 * LoadKeys, LoadCmd and LoadSetup refill the controls and the shared arrays from that file, and
 * SaveFile writes them back. Keys are reassigned by dragging a command onto a key button, through
 * CommandEditForm, or by the restore menu.
 */
namespace OBTAFEN
{
    using ControlExs;
    using CRD.WinUI.Misc;
    using HIDClass;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using CRD.WinUI;

    /// <summary>
    /// Key state lives in two arrays. commandData has five slots indexed by a key button's Tag: 0
    /// middle, 1 G1, 2 G2, 3 roll up, 4 roll down. commandTemData mirrors the first three slots.
    /// Every shown path that changes one of the first three slots writes both arrays, so they stay
    /// equal.
    /// </summary>
    public class  CommandForm : UserControl
	{

		/// <summary>
		/// These are Win32 SystemParametersInfo action codes used by OrderMouse. SPIF_TELLALL is 3,
		/// which combines the flags for updating the user profile (1) and broadcasting the change
		/// (2).
		/// </summary>
		const int SPI_GETWHEELSCROLLLINES = 0x0068;
		const int SPI_SETWHEELSCROLLLINES = 0x0069;
		const int SPIF_TELLALL = 0x0003;

		#region 控件定义
		private System.Windows.Forms.Panel panelHong;
		private System.Windows.Forms.Label labMode;
		private ImageButton btnG1;
		private ImageButton btnMiddle;
		private ImageButton btnUpRoll;
		private ImageButton btnDownRoll;
		private ImageButton btnRight;
		private ImageButton btnLeft;
		private System.Windows.Forms.ToolStripMenuItem ToolStripDelCommand;
		private System.Windows.Forms.ToolStripMenuItem ToolStripEditCommand;
		private ImageButton btnAddCommand;
		private ImageButton btnDelAll;
		private CRD.WinUI.Misc.ContextMenuStrip CommandMenu;
		private ImageButton btnPutin;
		private ImageButton btnAdd;
		private ImageButton btnPutout;
		private ImageButton btnPrint;
		public ControlExs.PanelEx panelConfig;
		private CRD.WinUI.Misc.CustomScrollbar customScrollbar1;
		/// <summary>
		/// There are eight slot buttons, configZero to configSeven. Their Tag strings "0" to "7"
		/// become m_nConfigIndex when clicked, and AddConfigImg fills them by the same index.
		/// </summary>
		private ImageButton configZero;
		/// <summary>
		/// This panel's child count drives GetCommandPosition. Clearing it and calling LoadCmd is
		/// how the command list is rebuilt.
		/// </summary>
		public ControlExs.PanelEx panelCommandName;
		public ImageButton configSeven;
		public ImageButton configSix;
		public ImageButton configFive;
		public ImageButton configFour;
		public ImageButton configThree;
		public ImageButton configTwo;
		public ImageButton configOne;
		private System.Windows.Forms.ToolStripMenuItem toolStripDelCommandToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem toolStripEditCommandToolStripMenuItem;
		private CRD.WinUI.Misc.ContextMenuStrip ConfigMenu;
		private System.Windows.Forms.ToolStripMenuItem ToolStripDelConfig;
		private System.Windows.Forms.ToolStripMenuItem ToolStripEditConfig;
		private CRD.WinUI.Misc.ContextMenuStrip MainMenu;
		private System.Windows.Forms.ToolStripMenuItem toolStripEditMainItem;
		private System.Windows.Forms.ToolStripMenuItem toolStripRestoreItem;
		private System.Windows.Forms.PictureBox picBack;
		private ControlExs.PictureBoxEx picLineMid;
		private ControlExs.PictureBoxEx picLineOne;
		private ControlExs.PictureBoxEx picLineTwo;
		private ImageButton btnG2;
		public ControlExs.QQMessageBox commandMsgBox;
		/// <summary>
		/// Each of these dialogs gets _mycommandFrm set to this control before ShowDialog, so the
		/// dialog holds a reference back to this page.
		/// </summary>
		public CommandEditForm commandeditFrm;
		public AddConfigForm addconfigFrm;
		public EditConfigForm editconfigFrm;
		public OBTAFEN.MainConfigFileBox.PutinConfigForm putinconfigFrm;
		public OBTAFEN.MainConfigFileBox.PutoutConfigForm putoutconfigFrm;
		#endregion

		#region 组件设计器生成的代码
		/// <summary>
		/// components owns the three context menus, which InitializeComponent creates with it, so
		/// disposing it releases them.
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
		/// The Tag values set here tie each key button to a commandData slot: btnMiddle "0", btnG1
		/// "1", btnG2 "2", btnUpRoll "3", btnDownRoll "4". The left, right and wheel buttons start
		/// hidden, and the wheel ones also start disabled. MainMenu is attached to the middle, G1,
		/// G2 and wheel buttons.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommandForm));
			panelHong = new System.Windows.Forms.Panel();
			labMode = new System.Windows.Forms.Label();
			picBack = new System.Windows.Forms.PictureBox();
			picLineTwo = new ControlExs.PictureBoxEx();
			picLineOne = new ControlExs.PictureBoxEx();
			picLineMid = new ControlExs.PictureBoxEx();
			panelCommandName = new ControlExs.PanelEx();
			panelConfig = new ControlExs.PanelEx();
			configSeven = new ImageButton();
			configSix = new ImageButton();
			configFive = new ImageButton();
			configFour = new ImageButton();
			configThree = new ImageButton();
			configTwo = new ImageButton();
			configOne = new ImageButton();
			configZero = new ImageButton();
			btnPutin = new ImageButton();
			btnAdd = new ImageButton();
			btnPutout = new ImageButton();
			btnPrint = new ImageButton();
			btnAddCommand = new ImageButton();
			btnDelAll = new ImageButton();
			btnG1 = new ImageButton();
			MainMenu = new CRD.WinUI.Misc.ContextMenuStrip(components);
			toolStripEditMainItem = new System.Windows.Forms.ToolStripMenuItem();
			toolStripRestoreItem = new System.Windows.Forms.ToolStripMenuItem();
			btnMiddle = new ImageButton();
			btnUpRoll = new ImageButton();
			btnDownRoll = new ImageButton();
			btnRight = new ImageButton();
			btnLeft = new ImageButton();
			CommandMenu = new CRD.WinUI.Misc.ContextMenuStrip(components);
			toolStripDelCommandToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			toolStripEditCommandToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			ConfigMenu = new CRD.WinUI.Misc.ContextMenuStrip(components);
			ToolStripDelConfig = new System.Windows.Forms.ToolStripMenuItem();
			ToolStripEditConfig = new System.Windows.Forms.ToolStripMenuItem();
			btnG2 = new ImageButton();
			panelHong.SuspendLayout();
			((ISupportInitialize)(picBack)).BeginInit();
			((ISupportInitialize)(picLineTwo)).BeginInit();
			((ISupportInitialize)(picLineOne)).BeginInit();
			((ISupportInitialize)(picLineMid)).BeginInit();
			panelConfig.SuspendLayout();
			((ISupportInitialize)(configSeven)).BeginInit();
			((ISupportInitialize)(configSix)).BeginInit();
			((ISupportInitialize)(configFive)).BeginInit();
			((ISupportInitialize)(configFour)).BeginInit();
			((ISupportInitialize)(configThree)).BeginInit();
			((ISupportInitialize)(configTwo)).BeginInit();
			((ISupportInitialize)(configOne)).BeginInit();
			((ISupportInitialize)(configZero)).BeginInit();
			((ISupportInitialize)(btnPutin)).BeginInit();
			((ISupportInitialize)(btnAdd)).BeginInit();
			((ISupportInitialize)(btnPutout)).BeginInit();
			((ISupportInitialize)(btnPrint)).BeginInit();
			((ISupportInitialize)(btnAddCommand)).BeginInit();
			((ISupportInitialize)(btnDelAll)).BeginInit();
			((ISupportInitialize)(btnG1)).BeginInit();
			MainMenu.SuspendLayout();
			((ISupportInitialize)(btnMiddle)).BeginInit();
			((ISupportInitialize)(btnUpRoll)).BeginInit();
			((ISupportInitialize)(btnDownRoll)).BeginInit();
			((ISupportInitialize)(btnRight)).BeginInit();
			((ISupportInitialize)(btnLeft)).BeginInit();
			CommandMenu.SuspendLayout();
			ConfigMenu.SuspendLayout();
			((ISupportInitialize)(btnG2)).BeginInit();
			this.SuspendLayout();
			// panelHong
			panelHong.BackColor = Color.FromArgb(48, 48, 48);
			panelHong.Controls.Add(labMode);
			panelHong.Location = new Point(416, 292);
			panelHong.Name = "panelHong";
			panelHong.Size = new Size(321, 39);
			panelHong.TabIndex = 30;
			panelHong.Visible = false;
			panelHong.MouseDown += new MouseEventHandler(CommandForm_MouseDown);
			// labMode
			labMode.BackColor = Color.FromArgb(48, 48, 48);
			labMode.ForeColor = Color.White;
			labMode.Location = new Point(3, 10);
			labMode.Name = "labMode";
			labMode.Size = new Size(68, 20);
			labMode.TabIndex = 28;
			labMode.Text = "模式转换";
			labMode.TextAlign = ContentAlignment.MiddleLeft;
			// picBack
			picBack.BackgroundImageLayout = ImageLayout.None;
			picBack.Dock = DockStyle.Fill;
			picBack.Image = OBTAFEN.Properties.Resources.CommandtabBack;
			picBack.InitialImage = OBTAFEN.Properties.Resources.CommandtabBack;
			picBack.Location = new Point(0, 0);
			picBack.Name = "picBack";
			picBack.Size = new Size(765, 516);
			picBack.SizeMode = PictureBoxSizeMode.AutoSize;
			picBack.TabIndex = 164;
			picBack.TabStop = false;
			picBack.MouseDown += new MouseEventHandler(CommandForm_MouseDown);
			// picLineTwo
			picLineTwo.BackColor = Color.Transparent;
			picLineTwo.DownImage = OBTAFEN.Properties.Resources.LineTwoing;
			picLineTwo.HoverBackColor = Color.Empty;
			picLineTwo.HoverImage = OBTAFEN.Properties.Resources.LineTwoing;
			picLineTwo.Image = OBTAFEN.Properties.Resources.LineTwo;
			picLineTwo.IsSmall = false;
			picLineTwo.LeaveBackColor = Color.Empty;
			picLineTwo.Location = new Point(484, 129);
			picLineTwo.Name = "picLineTwo";
			picLineTwo.NormalImage = OBTAFEN.Properties.Resources.LineTwo;
			picLineTwo.Size = new Size(125, 52);
			picLineTwo.SizeMode = PictureBoxSizeMode.AutoSize;
			picLineTwo.TabIndex = 167;
			picLineTwo.TabStop = false;
			picLineTwo.ToolTipText = null;
			// picLineOne
			picLineOne.BackColor = Color.Transparent;
			picLineOne.DownImage = OBTAFEN.Properties.Resources.LineOneing;
			picLineOne.HoverBackColor = Color.Empty;
			picLineOne.HoverImage = OBTAFEN.Properties.Resources.LineOneing;
			picLineOne.Image = OBTAFEN.Properties.Resources.LineOne;
			picLineOne.IsSmall = false;
			picLineOne.LeaveBackColor = Color.Empty;
			picLineOne.Location = new Point(451, 198);
			picLineOne.Name = "picLineOne";
			picLineOne.NormalImage = OBTAFEN.Properties.Resources.LineOne;
			picLineOne.Size = new Size(153, 37);
			picLineOne.SizeMode = PictureBoxSizeMode.AutoSize;
			picLineOne.TabIndex = 166;
			picLineOne.TabStop = false;
			picLineOne.ToolTipText = null;
			// picLineMid
			picLineMid.BackColor = Color.Transparent;
			picLineMid.DownImage = OBTAFEN.Properties.Resources.LineMiding;
			picLineMid.HoverBackColor = Color.Empty;
			picLineMid.HoverImage = OBTAFEN.Properties.Resources.LineMiding;
			picLineMid.Image = OBTAFEN.Properties.Resources.LineMid;
			picLineMid.IsSmall = false;
			picLineMid.LeaveBackColor = Color.Empty;
			picLineMid.Location = new Point(163, 140);
			picLineMid.Name = "picLineMid";
			picLineMid.NormalImage = OBTAFEN.Properties.Resources.LineMid;
			picLineMid.Size = new Size(145, 38);
			picLineMid.SizeMode = PictureBoxSizeMode.AutoSize;
			picLineMid.TabIndex = 165;
			picLineMid.TabStop = false;
			picLineMid.ToolTipText = null;
			// panelCommandName
			panelCommandName.AutoScroll = true;
			panelCommandName.BackColor = Color.Transparent;
			panelCommandName.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
			panelCommandName.Location = new Point(26, 387);
			panelCommandName.Name = "panelCommandName";
			panelCommandName.Size = new Size(453, 100);
			panelCommandName.TabIndex = 3;
			// panelConfig
			panelConfig.BackColor = Color.Transparent;
			panelConfig.Controls.Add(configSeven);
			panelConfig.Controls.Add(configSix);
			panelConfig.Controls.Add(configFive);
			panelConfig.Controls.Add(configFour);
			panelConfig.Controls.Add(configThree);
			panelConfig.Controls.Add(configTwo);
			panelConfig.Controls.Add(configOne);
			panelConfig.Controls.Add(configZero);
			panelConfig.Location = new Point(560, 390);
			panelConfig.Name = "panelConfig";
			panelConfig.Size = new Size(170, 95);
			panelConfig.TabIndex = 3;
			// configSeven
			configSeven.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			configSeven.BackColor = Color.FromArgb(62, 62, 62);
			configSeven.BorderStyle = BorderStyle.FixedSingle;
			configSeven.DialogResult = DialogResult.None;
			configSeven.DownImage = null;
			configSeven.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
			configSeven.HoverImage = null;
			configSeven.IsSmall = false;
			configSeven.Location = new Point(134, 54);
			configSeven.Name = "configSeven";
			configSeven.NormalImage = null;
			configSeven.Size = new Size(34, 34);
			configSeven.SizeMode = PictureBoxSizeMode.CenterImage;
			configSeven.TabIndex = 62;
			configSeven.TabStop = false;
			configSeven.Tag = "7";
			configSeven.ToolTipText = null;
			configSeven.MouseDown += new MouseEventHandler(configIcon_MouseDown);
			// configSix
			configSix.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			configSix.BackColor = Color.FromArgb(62, 62, 62);
			configSix.BorderStyle = BorderStyle.FixedSingle;
			configSix.DialogResult = DialogResult.None;
			configSix.DownImage = null;
			configSix.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
			configSix.HoverImage = null;
			configSix.IsSmall = false;
			configSix.Location = new Point(90, 54);
			configSix.Name = "configSix";
			configSix.NormalImage = null;
			configSix.Size = new Size(34, 34);
			configSix.SizeMode = PictureBoxSizeMode.CenterImage;
			configSix.TabIndex = 61;
			configSix.TabStop = false;
			configSix.Tag = "6";
			configSix.ToolTipText = null;
			configSix.MouseDown += new MouseEventHandler(configIcon_MouseDown);
			// configFive
			configFive.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			configFive.BackColor = Color.FromArgb(62, 62, 62);
			configFive.BorderStyle = BorderStyle.FixedSingle;
			configFive.DialogResult = DialogResult.None;
			configFive.DownImage = null;
			configFive.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
			configFive.HoverImage = null;
			configFive.IsSmall = false;
			configFive.Location = new Point(46, 54);
			configFive.Name = "configFive";
			configFive.NormalImage = null;
			configFive.Size = new Size(34, 34);
			configFive.SizeMode = PictureBoxSizeMode.CenterImage;
			configFive.TabIndex = 60;
			configFive.TabStop = false;
			configFive.Tag = "5";
			configFive.ToolTipText = null;
			configFive.MouseDown += new MouseEventHandler(configIcon_MouseDown);
			// configFour
			configFour.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			configFour.BackColor = Color.FromArgb(62, 62, 62);
			configFour.BorderStyle = BorderStyle.FixedSingle;
			configFour.DialogResult = DialogResult.None;
			configFour.DownImage = null;
			configFour.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
			configFour.HoverImage = null;
			configFour.IsSmall = false;
			configFour.Location = new Point(2, 54);
			configFour.Name = "configFour";
			configFour.NormalImage = null;
			configFour.Size = new Size(34, 34);
			configFour.SizeMode = PictureBoxSizeMode.CenterImage;
			configFour.TabIndex = 59;
			configFour.TabStop = false;
			configFour.Tag = "4";
			configFour.ToolTipText = null;
			configFour.MouseDown += new MouseEventHandler(configIcon_MouseDown);
			// configThree
			configThree.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			configThree.BackColor = Color.FromArgb(62, 62, 62);
			configThree.BorderStyle = BorderStyle.FixedSingle;
			configThree.DialogResult = DialogResult.None;
			configThree.DownImage = null;
			configThree.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
			configThree.HoverImage = null;
			configThree.IsSmall = false;
			configThree.Location = new Point(134, 10);
			configThree.Name = "configThree";
			configThree.NormalImage = null;
			configThree.Size = new Size(34, 34);
			configThree.SizeMode = PictureBoxSizeMode.CenterImage;
			configThree.TabIndex = 58;
			configThree.TabStop = false;
			configThree.Tag = "3";
			configThree.ToolTipText = null;
			configThree.MouseDown += new MouseEventHandler(configIcon_MouseDown);
			// configTwo
			configTwo.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			configTwo.BackColor = Color.FromArgb(62, 62, 62);
			configTwo.BorderStyle = BorderStyle.FixedSingle;
			configTwo.DialogResult = DialogResult.None;
			configTwo.DownImage = null;
			configTwo.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
			configTwo.HoverImage = null;
			configTwo.IsSmall = false;
			configTwo.Location = new Point(90, 10);
			configTwo.Name = "configTwo";
			configTwo.NormalImage = null;
			configTwo.Size = new Size(34, 34);
			configTwo.SizeMode = PictureBoxSizeMode.CenterImage;
			configTwo.TabIndex = 57;
			configTwo.TabStop = false;
			configTwo.Tag = "2";
			configTwo.ToolTipText = null;
			configTwo.MouseDown += new MouseEventHandler(configIcon_MouseDown);
			// configOne
			configOne.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			configOne.BackColor = Color.FromArgb(62, 62, 62);
			configOne.BorderStyle = BorderStyle.FixedSingle;
			configOne.DialogResult = DialogResult.None;
			configOne.DownImage = null;
			configOne.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
			configOne.HoverImage = null;
			configOne.IsSmall = false;
			configOne.Location = new Point(46, 10);
			configOne.Name = "configOne";
			configOne.NormalImage = null;
			configOne.Size = new Size(34, 34);
			configOne.SizeMode = PictureBoxSizeMode.CenterImage;
			configOne.TabIndex = 56;
			configOne.TabStop = false;
			configOne.Tag = "1";
			configOne.ToolTipText = null;
			configOne.MouseDown += new MouseEventHandler(configIcon_MouseDown);
			// configZero
			configZero.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			configZero.BackColor = Color.FromArgb(62, 62, 62);
			configZero.BorderStyle = BorderStyle.FixedSingle;
			configZero.DialogResult = DialogResult.None;
			configZero.DownImage = null;
			configZero.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
			configZero.HoverImage = null;
			configZero.IsSmall = false;
			configZero.Location = new Point(2, 10);
			configZero.Name = "configZero";
			configZero.NormalImage = null;
			configZero.Padding = new Padding(1);
			configZero.Size = new Size(34, 34);
			configZero.SizeMode = PictureBoxSizeMode.CenterImage;
			configZero.TabIndex = 55;
			configZero.TabStop = false;
			configZero.Tag = "0";
			configZero.ToolTipText = null;
			configZero.MouseDown += new MouseEventHandler(configIcon_MouseDown);
			// btnPutin
			btnPutin.BackColor = Color.Transparent;
			btnPutin.DialogResult = DialogResult.None;
			btnPutin.DownImage = ((Image)(resources.GetObject("btnPutin.DownImage")));
			btnPutin.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
			btnPutin.HoverImage = ((Image)(resources.GetObject("btnPutin.HoverImage")));
			btnPutin.IsSmall = false;
			btnPutin.Location = new Point(654, 362);
			btnPutin.Name = "btnPutin";
			btnPutin.NormalImage = OBTAFEN.Properties.Resources.LoadConfig;
			btnPutin.Size = new Size(21, 20);
			btnPutin.SizeMode = PictureBoxSizeMode.CenterImage;
			btnPutin.TabIndex = 60;
			btnPutin.TabStop = false;
			btnPutin.ToolTipText = "导入";
			btnPutin.Click += new EventHandler(btnPutin_Click);
			// btnAdd
			btnAdd.BackColor = Color.Transparent;
			btnAdd.DialogResult = DialogResult.None;
			btnAdd.DownImage = OBTAFEN.Properties.Resources.NewConfiging;
			btnAdd.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
			btnAdd.HoverImage = OBTAFEN.Properties.Resources.NewConfiging;
			btnAdd.IsSmall = false;
			btnAdd.Location = new Point(523, 421);
			btnAdd.Name = "btnAdd";
			btnAdd.NormalImage = ((Image)(resources.GetObject("btnAdd.NormalImage")));
			btnAdd.Size = new Size(35, 34);
			btnAdd.SizeMode = PictureBoxSizeMode.CenterImage;
			btnAdd.TabIndex = 58;
			btnAdd.TabStop = false;
			btnAdd.ToolTipText = "新增";
			btnAdd.Click += new EventHandler(btnAdd_Click);
			// btnPutout
			btnPutout.BackColor = Color.Transparent;
			btnPutout.DialogResult = DialogResult.None;
			btnPutout.DownImage = ((Image)(resources.GetObject("btnPutout.DownImage")));
			btnPutout.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
			btnPutout.HoverImage = ((Image)(resources.GetObject("btnPutout.HoverImage")));
			btnPutout.IsSmall = false;
			btnPutout.Location = new Point(681, 362);
			btnPutout.Name = "btnPutout";
			btnPutout.NormalImage = OBTAFEN.Properties.Resources.PutConfiging;
			btnPutout.Size = new Size(21, 20);
			btnPutout.SizeMode = PictureBoxSizeMode.CenterImage;
			btnPutout.TabIndex = 61;
			btnPutout.TabStop = false;
			btnPutout.ToolTipText = "导出";
			btnPutout.Click += new EventHandler(btnPutout_Click);
			// btnPrint
			btnPrint.BackColor = Color.Transparent;
			btnPrint.DialogResult = DialogResult.None;
			btnPrint.DownImage = ((Image)(resources.GetObject("btnPrint.DownImage")));
			btnPrint.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
			btnPrint.HoverImage = ((Image)(resources.GetObject("btnPrint.HoverImage")));
			btnPrint.IsSmall = false;
			btnPrint.Location = new Point(708, 366);
			btnPrint.Name = "btnPrint";
			btnPrint.NormalImage = ((Image)(resources.GetObject("btnPrint.NormalImage")));
			btnPrint.Size = new Size(29, 12);
			btnPrint.SizeMode = PictureBoxSizeMode.CenterImage;
			btnPrint.TabIndex = 59;
			btnPrint.TabStop = false;
			btnPrint.ToolTipText = "打印";
			btnPrint.Click += new EventHandler(btnPrint_Click);
			// btnAddCommand
			btnAddCommand.BackColor = Color.Transparent;
			btnAddCommand.DialogResult = DialogResult.None;
			btnAddCommand.DownImage = ((Image)(resources.GetObject("btnAddCommand.DownImage")));
			btnAddCommand.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
			btnAddCommand.HoverImage = ((Image)(resources.GetObject("btnAddCommand.HoverImage")));
			btnAddCommand.IsSmall = false;
			btnAddCommand.Location = new Point(464, 360);
			btnAddCommand.Name = "btnAddCommand";
			btnAddCommand.NormalImage = ((Image)(resources.GetObject("btnAddCommand.NormalImage")));
			btnAddCommand.Size = new Size(20, 20);
			btnAddCommand.SizeMode = PictureBoxSizeMode.CenterImage;
			btnAddCommand.TabIndex = 55;
			btnAddCommand.TabStop = false;
			btnAddCommand.ToolTipText = "新增";
			btnAddCommand.Click += new EventHandler(btnAddCommand_Click);
			// btnDelAll
			btnDelAll.BackColor = Color.Transparent;
			btnDelAll.DialogResult = DialogResult.None;
			btnDelAll.DownImage = ((Image)(resources.GetObject("btnDelAll.DownImage")));
			btnDelAll.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
			btnDelAll.HoverImage = ((Image)(resources.GetObject("btnDelAll.HoverImage")));
			btnDelAll.IsSmall = false;
			btnDelAll.Location = new Point(438, 360);
			btnDelAll.Name = "btnDelAll";
			btnDelAll.NormalImage = OBTAFEN.Properties.Resources.DelCommand;
			btnDelAll.Size = new Size(20, 20);
			btnDelAll.SizeMode = PictureBoxSizeMode.CenterImage;
			btnDelAll.TabIndex = 56;
			btnDelAll.TabStop = false;
			btnDelAll.ToolTipText = "一键清空";
			btnDelAll.Click += new EventHandler(btnDelAll_Click);
			// btnG1
			btnG1.BackColor = Color.Transparent;
			btnG1.ContextMenuStrip = MainMenu;
			btnG1.DialogResult = DialogResult.None;
			btnG1.DownImage = OBTAFEN.Properties.Resources.BtnMiding;
			btnG1.Font = new Font("宋体", 9F);
			btnG1.HoverImage = OBTAFEN.Properties.Resources.BtnMiding;
			btnG1.IsSmall = false;
			btnG1.Location = new Point(602, 185);
			btnG1.Name = "btnG1";
			btnG1.NormalImage = OBTAFEN.Properties.Resources.BtnMid;
			btnG1.Size = new Size(141, 23);
			btnG1.SizeMode = PictureBoxSizeMode.AutoSize;
			btnG1.TabIndex = 34;
			btnG1.TabStop = false;
			btnG1.Tag = "1";
			btnG1.Text = "4键";
			btnG1.ToolTipText = null;
			btnG1.MouseDown += new MouseEventHandler(btnCommon_MouseDown);
			btnG1.MouseEnter += new EventHandler(btnCommon_MouseEnter);
			btnG1.MouseLeave += new EventHandler(btnCommon_MouseLeave);
			// MainMenu
			MainMenu.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
			MainMenu.IsMarginColor = false;
			MainMenu.Items.AddRange(new ToolStripItem[] {
				toolStripEditMainItem,
				toolStripRestoreItem});
			MainMenu.Name = "CommandMenu";
			MainMenu.Size = new Size(95, 48);
			// toolStripEditMainItem
			toolStripEditMainItem.ForeColor = Color.White;
			toolStripEditMainItem.Name = "toolStripEditMainItem";
			toolStripEditMainItem.Size = new Size(94, 22);
			toolStripEditMainItem.Text = "编辑";
			toolStripEditMainItem.Click += new EventHandler(toolStripEditMainItem_Click);
			// toolStripRestoreItem
			toolStripRestoreItem.ForeColor = Color.White;
			toolStripRestoreItem.Name = "toolStripRestoreItem";
			toolStripRestoreItem.Size = new Size(94, 22);
			toolStripRestoreItem.Text = "还原";
			toolStripRestoreItem.Click += new EventHandler(toolStripRestoreItem_Click);
			// btnMiddle
			btnMiddle.BackColor = Color.Transparent;
			btnMiddle.ContextMenuStrip = MainMenu;
			btnMiddle.DialogResult = DialogResult.None;
			btnMiddle.DownImage = OBTAFEN.Properties.Resources.BtnKeying;
			btnMiddle.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
			btnMiddle.HoverImage = OBTAFEN.Properties.Resources.BtnKeying;
			btnMiddle.IsSmall = false;
			btnMiddle.Location = new Point(23, 127);
			btnMiddle.Name = "btnMiddle";
			btnMiddle.NormalImage = OBTAFEN.Properties.Resources.BtnKey;
			btnMiddle.Size = new Size(141, 23);
			btnMiddle.SizeMode = PictureBoxSizeMode.AutoSize;
			btnMiddle.TabIndex = 33;
			btnMiddle.TabStop = false;
			btnMiddle.Tag = "0";
			btnMiddle.Text = "中键";
			btnMiddle.ToolTipText = null;
			btnMiddle.MouseDown += new MouseEventHandler(btnCommon_MouseDown);
			btnMiddle.MouseEnter += new EventHandler(btnCommon_MouseEnter);
			btnMiddle.MouseLeave += new EventHandler(btnCommon_MouseLeave);
			// btnUpRoll
			btnUpRoll.BackColor = Color.Transparent;
			btnUpRoll.ContextMenuStrip = MainMenu;
			btnUpRoll.DialogResult = DialogResult.None;
			btnUpRoll.DownImage = null;
			btnUpRoll.Enabled = false;
			btnUpRoll.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
			btnUpRoll.HoverImage = null;
			btnUpRoll.IsSmall = false;
			btnUpRoll.Location = new Point(542, 63);
			btnUpRoll.Name = "btnUpRoll";
			btnUpRoll.NormalImage = null;
			btnUpRoll.Size = new Size(220, 27);
			btnUpRoll.TabIndex = 47;
			btnUpRoll.TabStop = false;
			btnUpRoll.Tag = "3";
			btnUpRoll.Text = "上滚";
			btnUpRoll.ToolTipText = null;
			btnUpRoll.Visible = false;
			// btnDownRoll
			btnDownRoll.BackColor = Color.Transparent;
			btnDownRoll.ContextMenuStrip = MainMenu;
			btnDownRoll.DialogResult = DialogResult.None;
			btnDownRoll.DownImage = null;
			btnDownRoll.Enabled = false;
			btnDownRoll.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
			btnDownRoll.HoverImage = null;
			btnDownRoll.IsSmall = false;
			btnDownRoll.Location = new Point(542, 93);
			btnDownRoll.Name = "btnDownRoll";
			btnDownRoll.NormalImage = null;
			btnDownRoll.Size = new Size(220, 27);
			btnDownRoll.TabIndex = 48;
			btnDownRoll.TabStop = false;
			btnDownRoll.Tag = "4";
			btnDownRoll.Text = "下滚";
			btnDownRoll.ToolTipText = null;
			btnDownRoll.Visible = false;
			// btnRight
			btnRight.BackColor = Color.Transparent;
			btnRight.DialogResult = DialogResult.None;
			btnRight.DownImage = null;
			btnRight.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
			btnRight.HoverImage = null;
			btnRight.IsSmall = false;
			btnRight.Location = new Point(542, 33);
			btnRight.Name = "btnRight";
			btnRight.NormalImage = null;
			btnRight.Size = new Size(220, 27);
			btnRight.TabIndex = 50;
			btnRight.TabStop = false;
			btnRight.Tag = "8";
			btnRight.Text = "右键";
			btnRight.ToolTipText = null;
			btnRight.Visible = false;
			// btnLeft
			btnLeft.BackColor = Color.Transparent;
			btnLeft.DialogResult = DialogResult.None;
			btnLeft.DownImage = null;
			btnLeft.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
			btnLeft.HoverImage = null;
			btnLeft.IsSmall = false;
			btnLeft.Location = new Point(542, 3);
			btnLeft.Name = "btnLeft";
			btnLeft.NormalImage = null;
			btnLeft.Size = new Size(220, 27);
			btnLeft.TabIndex = 49;
			btnLeft.TabStop = false;
			btnLeft.Tag = "7";
			btnLeft.Text = "左键";
			btnLeft.ToolTipText = null;
			btnLeft.Visible = false;
			// CommandMenu
			CommandMenu.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
			CommandMenu.IsMarginColor = false;
			CommandMenu.Items.AddRange(new ToolStripItem[] {
				toolStripDelCommandToolStripMenuItem,
				toolStripEditCommandToolStripMenuItem});
			CommandMenu.Name = "CommandMenu";
			CommandMenu.Size = new Size(95, 48);
			// toolStripDelCommandToolStripMenuItem
			toolStripDelCommandToolStripMenuItem.ForeColor = Color.White;
			toolStripDelCommandToolStripMenuItem.Name = "toolStripDelCommandToolStripMenuItem";
			toolStripDelCommandToolStripMenuItem.Size = new Size(94, 22);
			toolStripDelCommandToolStripMenuItem.Text = "删除";
			toolStripDelCommandToolStripMenuItem.Click += new EventHandler(ToolStripDelCommand_Click);
			// toolStripEditCommandToolStripMenuItem
			toolStripEditCommandToolStripMenuItem.ForeColor = Color.White;
			toolStripEditCommandToolStripMenuItem.Name = "toolStripEditCommandToolStripMenuItem";
			toolStripEditCommandToolStripMenuItem.Size = new Size(94, 22);
			toolStripEditCommandToolStripMenuItem.Text = "编辑";
			toolStripEditCommandToolStripMenuItem.Click += new EventHandler(ToolStripEditCommand_Click);
			// ConfigMenu
			ConfigMenu.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
			ConfigMenu.IsMarginColor = false;
			ConfigMenu.Items.AddRange(new ToolStripItem[] {
				ToolStripDelConfig,
				ToolStripEditConfig});
			ConfigMenu.Name = "ConfigMenu";
			ConfigMenu.Size = new Size(95, 48);
			// ToolStripDelConfig
			ToolStripDelConfig.ForeColor = Color.White;
			ToolStripDelConfig.Name = "ToolStripDelConfig";
			ToolStripDelConfig.Size = new Size(94, 22);
			ToolStripDelConfig.Text = "删除";
			ToolStripDelConfig.Click += new EventHandler(ToolStripDelConfig_Click);
			// ToolStripEditConfig
			ToolStripEditConfig.ForeColor = Color.White;
			ToolStripEditConfig.Name = "ToolStripEditConfig";
			ToolStripEditConfig.Size = new Size(94, 22);
			ToolStripEditConfig.Text = "编辑";
			ToolStripEditConfig.Click += new EventHandler(ToolStripEditConfig_Click);
			// btnG2
			btnG2.BackColor = Color.Transparent;
			btnG2.ContextMenuStrip = MainMenu;
			btnG2.DialogResult = DialogResult.None;
			btnG2.DownImage = OBTAFEN.Properties.Resources.BtnMiding;
			btnG2.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
			btnG2.HoverImage = OBTAFEN.Properties.Resources.BtnMiding;
			btnG2.IsSmall = false;
			btnG2.Location = new Point(607, 114);
			btnG2.Name = "btnG2";
			btnG2.NormalImage = OBTAFEN.Properties.Resources.BtnMid;
			btnG2.Size = new Size(141, 23);
			btnG2.SizeMode = PictureBoxSizeMode.AutoSize;
			btnG2.TabIndex = 35;
			btnG2.TabStop = false;
			btnG2.Tag = "2";
			btnG2.Text = "5键";
			btnG2.ToolTipText = null;
			btnG2.MouseDown += new MouseEventHandler(btnCommon_MouseDown);
			btnG2.MouseEnter += new EventHandler(btnCommon_MouseEnter);
			btnG2.MouseLeave += new EventHandler(btnCommon_MouseLeave);
			// CommandForm
			this.AutoScaleMode = AutoScaleMode.None;
			this.BackColor = Color.Black;
			this.BackgroundImage = OBTAFEN.Properties.Resources.CommandtabBack;
			this.BackgroundImageLayout = ImageLayout.None;
			this.Controls.Add(picLineTwo);
			this.Controls.Add(picLineMid);
			this.Controls.Add(picLineOne);
			this.Controls.Add(btnG2);
			this.Controls.Add(panelCommandName);
			this.Controls.Add(panelConfig);
			this.Controls.Add(btnMiddle);
			this.Controls.Add(btnPutin);
			this.Controls.Add(btnAdd);
			this.Controls.Add(btnG1);
			this.Controls.Add(btnPutout);
			this.Controls.Add(btnPrint);
			this.Controls.Add(btnAddCommand);
			this.Controls.Add(btnDelAll);
			this.Controls.Add(picBack);
			this.Controls.Add(btnUpRoll);
			this.Controls.Add(btnDownRoll);
			this.Controls.Add(btnRight);
			this.Controls.Add(btnLeft);
			this.Controls.Add(panelHong);
			this.DoubleBuffered = true;
			this.ForeColor = Color.White;
			this.Name = "CommandForm";
			this.Size = new Size(765, 516);
			this.Load += new EventHandler(CommandForm_Load);
			this.MouseDown += new MouseEventHandler(CommandForm_MouseDown);
			panelHong.ResumeLayout(false);
			((ISupportInitialize)(picBack)).EndInit();
			((ISupportInitialize)(picLineTwo)).EndInit();
			((ISupportInitialize)(picLineOne)).EndInit();
			((ISupportInitialize)(picLineMid)).EndInit();
			panelConfig.ResumeLayout(false);
			((ISupportInitialize)(configSeven)).EndInit();
			((ISupportInitialize)(configSix)).EndInit();
			((ISupportInitialize)(configFive)).EndInit();
			((ISupportInitialize)(configFour)).EndInit();
			((ISupportInitialize)(configThree)).EndInit();
			((ISupportInitialize)(configTwo)).EndInit();
			((ISupportInitialize)(configOne)).EndInit();
			((ISupportInitialize)(configZero)).EndInit();
			((ISupportInitialize)(btnPutin)).EndInit();
			((ISupportInitialize)(btnAdd)).EndInit();
			((ISupportInitialize)(btnPutout)).EndInit();
			((ISupportInitialize)(btnPrint)).EndInit();
			((ISupportInitialize)(btnAddCommand)).EndInit();
			((ISupportInitialize)(btnDelAll)).EndInit();
			((ISupportInitialize)(btnG1)).EndInit();
			MainMenu.ResumeLayout(false);
			((ISupportInitialize)(btnMiddle)).EndInit();
			((ISupportInitialize)(btnUpRoll)).EndInit();
			((ISupportInitialize)(btnDownRoll)).EndInit();
			((ISupportInitialize)(btnRight)).EndInit();
			((ISupportInitialize)(btnLeft)).EndInit();
			CommandMenu.ResumeLayout(false);
			ConfigMenu.ResumeLayout(false);
			((ISupportInitialize)(btnG2)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		#region 自定义变量定义
		/// <summary>
		/// This container is created in InitializeComponent and disposed in Dispose.
		/// </summary>
		IContainer components = null;
		Common _myCommon = new Common();
		/// <summary>
		/// Each use of this reader reads its list fields right after the matching Read call on the
		/// same path. So the lists reflect whichever file was read most recently.
		/// </summary>
		XmlRW _myXml = new XmlRW();
		/// <summary>
		/// These are the middle, G1 and G2 codes in that order. ApplyOkPro copies them into
		/// _conKeyVar starting at KeyVar.Middle.
		/// </summary>
		public int[] commandTemData = new int[3];
		/// <summary>
		/// This array holds five key codes indexed by button Tag 0 to 4. SaveFile serialises it,
		/// and GetCurData copies its first three entries.
		/// </summary>
		public int[] commandData = new int[5];
		/// <summary>
		/// Startup replaces this list with a 30-entry list. LoadKeys, LoadSetup and ApplyOkPro
		/// write into it by KeyVar index, so it must be filled before they run.
		/// </summary>
		public List<int> _conKeyVar = new List<int>();
		/// <summary>
		/// MouseMove sets this flag once the pointer leaves the pressed command button's area.
		/// MouseUp assigns a key only when it is set, and MouseDown and MouseUp clear it.
		/// </summary>
		bool m_bcmdMove = false;
		/// <summary>
		/// This is the command button last pressed, and the edit and delete menu items act on it.
		/// It starts as a fresh unattached button, not null, and becomes null after a delete or a
		/// drop.
		/// </summary>
		ImageButton imageButtonCommand = new ImageButton();
		ImageButton imageButtonConfig = new ImageButton();
		/// <summary>
		/// This is the slot button currently drawn as selected. configIcon_MouseDown resets its
		/// image before highlighting the newly clicked slot.
		/// </summary>
		ImageButton imageButtonConfigEx = new ImageButton();
		/// <summary>
		/// This is the path of the database file. ReadDataBase returns the current configuration
		/// name from it, and EditMenu and DeleteConfig update it.
		/// </summary>
		public string m_sDataBaseDir = string.Empty;
		public string m_sSeltCogName = string.Empty;      //选中配置的名称
		public string m_sSeltCogDir = string.Empty;        //选中配置的文件目录
		public bool m_bapp = false;
		/// <summary>
		/// This is the Tag of the last clicked slot. ToolStripEditConfig_Click uses it to index
		/// liConfigIcon, and slot 0 never opens the config menu.
		/// </summary>
		public int m_nConfigIndex = 0;
		/// <summary>
		/// This is the key button last entered or pressed. The MainMenu handlers read its Tag to
		/// know which key to edit or restore.
		/// </summary>
		public ImageButton picCommon = null;
		/// <summary>
		/// This list holds one ArrayList of KeyRecord per stored macro, in file order.
		/// InitKeyboardMacros rebuilds it, and it is passed to every CommandEditForm.
		/// </summary>
		public ArrayList m_arrayKeyRecordList = new ArrayList();
		public ArrayList m_arrayTextCommandList = new ArrayList();
		public ArrayList m_arrayOpenList = new ArrayList();
		/// <summary>
		/// GetCurData refreshes this snapshot of the middle, G1 and G2 codes. The initial 2, 4, 5
		/// equal the defaults RestoreKeyDefault writes.
		/// </summary>
		public int[] m_nKeyData = new int[3] { 2, 4, 5 };
		#endregion

		#region 窗体加载
		/// <summary>
		/// InitializeComponent must run first so that the controls exist. Startup then seeds
		/// _conKeyVar and loads the selected configuration, which reads FrmMain.FrmMy, so the main
		/// form instance must already be assigned when this control is constructed.
		/// </summary>
		public CommandForm()
		{
			InitializeComponent();
			SetFrmStyle();
			Startup();
		}
		~CommandForm() { }
		void SetFrmStyle()
		{
			this.SetStyle(ControlStyles.UserPaint, true);                //自行绘制
			this.SetStyle(ControlStyles.DoubleBuffer, true);             //双缓冲
			this.SetStyle(ControlStyles.ResizeRedraw, true);            //调整大小时刷新
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);     //不自动清除背景
		}

		private const int WS_EX_COMPOSITED = 0x02000000;
		/// <summary>
		/// Composited painting is added only at run time; in design mode the base window styles are
		/// returned unchanged.
		/// </summary>
		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams cp = base.CreateParams; 
				if (!this.DesignMode)
				{
					cp.ExStyle |= WS_EX_COMPOSITED;//解决界面闪烁

				}
				return cp; 
			}
		}
		/// <summary>
		/// This method resets the slot icons and reads the current configuration name from the
		/// database file. It builds the XML path as folder + "\" + name + ".xml" and highlights the
		/// slot whose name matches. It then loads keys, commands and setup from that file. It does
		/// not clear panelCommandName, so callers that reload must clear the panel first, because
		/// LoadCmd appends buttons.
		/// </summary>
		private void LoadConfigMenu()
		{
			bool isCurConfig = false;
			bool isNewAdd = false;
			InitIcon();
			m_sDataBaseDir = FrmMain.FrmMy.m_sDataBaseFileDir;
			m_sSeltCogName = _myXml.ReadDataBase(m_sDataBaseDir);
			m_sSeltCogDir = FrmMain.FrmMy.m_sXmlFolderDir + "\\" + m_sSeltCogName + ".xml";
			// Slot i receives entry i of liConfigName and liConfigIcon. AddConfigImg ignores
			// indices above 7, so only the first eight entries get a slot.
			for (int i = 0; i < _myXml.ConfigFilesNum; i++)
			{
				if (m_sSeltCogName == _myXml.liConfigName[i])
				{
					isCurConfig = true;
				}
				else
				{
					isCurConfig = false;
				}
				AddConfigImg(i, _myXml.liConfigName[i], _myXml.liConfigIcon[i], isCurConfig, isNewAdd);
			}
			LoadKeys(m_sSeltCogDir);
			LoadCmd(m_sSeltCogDir);
			LoadSetup(m_sSeltCogDir);
			// The setup page is refreshed from _conKeyVar only when setupFrm already exists;
			// otherwise this step is skipped.
			if (FrmMain.FrmMy.setupFrm != null)
			{
				FrmMain.FrmMy.setupFrm.Initdata(_conKeyVar);
			}
		}
		/// <summary>
		/// This method clears slots one to seven to the plain background with no images. A null
		/// NormalImage is what makes configIcon_MouseDown ignore an empty slot. configZero is not
		/// touched here, so it keeps what AddConfigImg last set.
		/// </summary>
		private void InitIcon()
		{
			configOne.BackgroundImage = OBTAFEN.Properties.Resources.CofigIconBack;
			configTwo.BackgroundImage = OBTAFEN.Properties.Resources.CofigIconBack;
			configThree.BackgroundImage = OBTAFEN.Properties.Resources.CofigIconBack;
			configFour.BackgroundImage = OBTAFEN.Properties.Resources.CofigIconBack;
			configFive.BackgroundImage = OBTAFEN.Properties.Resources.CofigIconBack;
			configSix.BackgroundImage = OBTAFEN.Properties.Resources.CofigIconBack;
			configSeven.BackgroundImage = OBTAFEN.Properties.Resources.CofigIconBack;
			configOne.NormalImage = null;
			configTwo.NormalImage = null;
			configThree.NormalImage = null;
			configFour.NormalImage = null;
			configFive.NormalImage = null;
			configSix.NormalImage = null;
			configSeven.NormalImage = null;
			configOne.HoverImage = null;
			configTwo.HoverImage = null;
			configThree.HoverImage = null;
			configFour.HoverImage = null;
			configFive.HoverImage = null;
			configSix.HoverImage = null;
			configSeven.HoverImage = null;
		}
		/// <summary>
		/// 初始化宏
		/// </summary>
		/// <param name="SelectConfigDir"></param>
		private void InitKeyboardMacros(string SelectConfigDir)
		{
			// The list is cleared first so that reloading the same or another file replaces the
			// macros instead of appending to them.
			m_arrayKeyRecordList.Clear();
			int hooksnum = _myXml.ReadHooks(SelectConfigDir);
			for (int i = 0; i < hooksnum; i++)
			{
				ArrayList akrHooks = new ArrayList();
				// Each record is "down extended sleep vcode name", separated by spaces. Sleep is
				// read as Int32, as recorded, and vcode must fit in Int16, or Convert throws.
				foreach (string record in (ArrayList)_myXml.liHookKeyRecord[i])
				{
					KeyRecord keyRecord = new KeyRecord();
					// Example: the record "True False 50 65 A" gives downUp true, extKey false,
					// sleeptime 50, vCode 65 and vKName "A". A name containing spaces keeps only
					// its first word, since only s[4] is read.
					string[] s = record.Split(' ');
					bool downUp = Convert.ToBoolean(s[0]);
					bool extKey = Convert.ToBoolean(s[1]);
					int sleeptime = Convert.ToInt32(s[2]);
					int vCode = Convert.ToInt16(s[3]);
					string vKName = s[4];
					keyRecord.downUp = downUp;
					keyRecord.extKey = extKey;
					keyRecord.sleeptime = sleeptime;
					keyRecord.vCode = vCode;
					keyRecord.vKName = vKName;
					akrHooks.Add(keyRecord);
				}
				m_arrayKeyRecordList.Add(akrHooks);
			}
		}
		/// <summary>
		/// 初始化文本命令
		/// </summary>
		/// <param name="SelectConfigDir"></param>
		private void InitTextCommands(string SelectConfigDir)
		{
			// The list is rebuilt from scratch, with one entry per text command that ReadTexts
			// reports, in file order.
			m_arrayTextCommandList.Clear();
			int textnum = _myXml.ReadTexts(SelectConfigDir);
			for (int i = 0; i < textnum; i++)
			{
				m_arrayTextCommandList.Add(_myXml.liTextCommand[i]);
			}
		}
		/// <summary>
		/// 打开程序列表
		/// </summary>
		/// <param name="SelectConfigDir"></param>
		private void InitOpenCommands(string SelectConfigDir)
		{
			// As with text commands, the list is cleared and refilled with the count ReadOpens
			// returns.
			m_arrayOpenList.Clear();
			int textnum = _myXml.ReadOpens(SelectConfigDir);
			for (int i = 0; i < textnum; i++)
			{
				m_arrayOpenList.Add(_myXml.liOpenCommand[i]);
			}
		}
		#endregion

		#region 读取配置文件
		/// <summary>
		/// The previous baseline names are cleared before reading. Afterwards liKeyResName and
		/// liKeyResCode hold this file's names and codes, which is the state CancelKeys later
		/// returns to.
		/// </summary>
		public void LoadKeys(string configfileDir)
		{
			if (_myXml.liKeyResName != null)
			{
				_myXml.liKeyResName.Clear();
			}
			_myXml.ReadKeys(configfileDir);
			_myXml.liKeyResName = _myXml.liKeyName;
			btnLeft.Text = _myXml.liKeyName[(int)KeyPosition.LeftKey];
			btnRight.Text = _myXml.liKeyName[(int)KeyPosition.RightKey];
			btnMiddle.Text = _myXml.liKeyName[(int)KeyPosition.MiddleKey];
			btnUpRoll.Text = _myXml.liKeyName[(int)KeyPosition.RollUp];
			btnDownRoll.Text = _myXml.liKeyName[(int)KeyPosition.RollDown];
			btnG1.Text = _myXml.liKeyName[(int)KeyPosition.KeyG1];
			btnG2.Text = _myXml.liKeyName[(int)KeyPosition.KeyG2];
			// The code string has seven space-separated fields in the order SaveFile writes them,
			// and each one is read by KeyPosition. A field that is not a number makes
			// Convert.ToInt32 throw. A string with too few fields throws IndexOutOfRangeException.
			string[] keyCodeTypeData = _myXml.liKeyCode.Split(' ');
			_myXml.liKeyResCode = _myXml.liKeyCode;
			commandTemData[0] = Convert.ToInt32(keyCodeTypeData[(int)KeyPosition.MiddleKey]);
			commandTemData[1] = Convert.ToInt32(keyCodeTypeData[(int)KeyPosition.KeyG1]);
			commandTemData[2] = Convert.ToInt32(keyCodeTypeData[(int)KeyPosition.KeyG2]);
			commandData[0] = commandTemData[0];
			commandData[1] = commandTemData[1];
			commandData[2] = commandTemData[2];
			commandData[3] = Convert.ToInt32(keyCodeTypeData[(int)KeyPosition.RollUp]);
			commandData[4] = Convert.ToInt32(keyCodeTypeData[(int)KeyPosition.RollDown]);
			// The loaded codes are also written into _conKeyVar, so the setup page and ApplyOkPro
			// see the same values as the key buttons.
			_conKeyVar[(int)KeyVar.Middle] = commandTemData[0];
			_conKeyVar[(int)KeyVar.G1] = commandTemData[1];
			_conKeyVar[(int)KeyVar.G2] = commandTemData[2];
		}
		/// <summary>
		/// This method returns the labels and codes to the baseline stored in liKeyResName and
		/// liKeyResCode. SaveFile updates that baseline only for CmdSendSave. When no baseline list
		/// exists, the file is reloaded instead.
		/// </summary>
		public void CancelKeys(string configfileDir)
		{
			if (_myXml.liKeyResName != null)
			{
				btnLeft.Text = _myXml.liKeyResName[(int)KeyPosition.LeftKey];
				btnRight.Text = _myXml.liKeyResName[(int)KeyPosition.RightKey];
				btnMiddle.Text = _myXml.liKeyResName[(int)KeyPosition.MiddleKey];
				btnUpRoll.Text = _myXml.liKeyResName[(int)KeyPosition.RollUp];
				btnDownRoll.Text = _myXml.liKeyResName[(int)KeyPosition.RollDown];
				btnG1.Text = _myXml.liKeyResName[(int)KeyPosition.KeyG1];
				btnG2.Text = _myXml.liKeyResName[(int)KeyPosition.KeyG2];
				string[] keyCodeTypeData = _myXml.liKeyResCode.Split(' ');
				commandTemData[0] = Convert.ToInt32(keyCodeTypeData[(int)KeyPosition.MiddleKey]);
				commandTemData[1] = Convert.ToInt32(keyCodeTypeData[(int)KeyPosition.KeyG1]);
				commandTemData[2] = Convert.ToInt32(keyCodeTypeData[(int)KeyPosition.KeyG2]);
				commandData[0] = commandTemData[0];
				commandData[1] = commandTemData[1];
				commandData[2] = commandTemData[2];
				commandData[3] = Convert.ToInt32(keyCodeTypeData[(int)KeyPosition.RollUp]);
				commandData[4] = Convert.ToInt32(keyCodeTypeData[(int)KeyPosition.RollDown]);
				_conKeyVar[(int)KeyVar.Middle] = commandTemData[0];
				_conKeyVar[(int)KeyVar.G1] = commandTemData[1];
				_conKeyVar[(int)KeyVar.G2] = commandTemData[2];
			}
			else
			{
				LoadKeys(configfileDir);
			}

		}
		/// <summary>
		/// Each command in the file becomes one button, appended after the panel's existing
		/// children. Callers clear the panel first so positions restart at the top-left cell.
		/// </summary>
		public void LoadCmd(string configfileDir)
		{
			_myXml.ReadCommands(configfileDir);
			for (int i = 0; i < _myXml.CommandsNum; i++)
			{
				CreateCommandBtn(_myXml.liCommandName[i], _myXml.liCommandText[i], _myXml.liCommandData[i]);
			}
		}
		/// <summary>
		/// The wheel entry is "mode count". For example, "0 3" sets wheelvalue to 0 and
		/// _conKeyVar[Wheel] to 3, and any non-zero mode becomes 1. Convert.ToInt16 throws on text
		/// that is not a number or falls outside −32768 to 32767.
		/// </summary>
		public void LoadSetup(string configfileDir)
		{
			_myXml.ReadSetUp(configfileDir);
			_conKeyVar[(int)KeyVar.Shift] = Convert.ToInt16(_myXml.liSetupDetail[(int)Pvar.Shift]);
			string wheelString = _myXml.liSetupDetail[(int)Pvar.Wheel];
			string[] wheelstring = wheelString.Split(' ');
			int wheelvalue = Convert.ToInt16(wheelstring[0]);
			if (wheelvalue == 0)
				FrmMain.FrmMy.wheelvalue = 0;
			else
				FrmMain.FrmMy.wheelvalue = 1;
			_conKeyVar[(int)KeyVar.Wheel] = Convert.ToInt16(wheelstring[1]);
			_conKeyVar[(int)KeyVar.Tracking] = Convert.ToInt16(_myXml.liSetupDetail[(int)Pvar.Tracking]);
			_conKeyVar[(int)KeyVar.Dbclick] = Convert.ToInt16(_myXml.liSetupDetail[(int)Pvar.Dbclick]);
		}
		#endregion

		#region 启动初始化
		/// <summary>
		/// These 30 values remain in place for any KeyVar index that the configuration file and the
		/// setup page do not overwrite. The list must be at least as long as SetupData, which
		/// ApplyOkPro copies index by index.
		/// </summary>
		public void Startup()
		{
			_conKeyVar = new List<int>
			{
				2,
				2,
				4,
				8,
				2,
				1,
				0,
				1,
				1,
				1,
				10,
				10,
				10,
				5,
				5,
				3,
				7,
				2,
				3,
				1,
				2,
				4,
				5,
				8,
				8,
				20,
				20,
				20,
				1,
				100
			};

			
			LoadConfigMenu();
		}
		#endregion

		#region 窗体事件
		/// <summary>
		/// Tooltips, menu texts, fonts and skin images come from the main form's current language
		/// and skin, so they are applied on Load rather than in InitializeComponent.
		/// </summary>
		private void CommandForm_Load(object eventSender, EventArgs eventArgs)
		{
			SetLanguage();
		}

		/// <summary>
		/// 二键及以上的键位功能设置
		/// </summary>
		/// <param name="buttonTag">0 - 中键 1 - 4键 2 - 5键 3 - 上滚 4 - 下滚</param>
		void moreKeyFuction(int buttonTag)
		{
			// Any earlier editor is closed so that commandeditFrm refers to only one dialog. The
			// editor then opens modally with the slot's current code from commandData[buttonTag].
			if (commandeditFrm != null)
			{
				commandeditFrm.Close();
			}
			commandeditFrm = new CommandEditForm(buttonTag, commandData[buttonTag], m_arrayKeyRecordList, Common.addcommandmode[0]);
			commandeditFrm._mycommandFrm = this;
			commandeditFrm.ShowDialog();
		}
		/// <summary>
		/// picCommon is set before the lock check, so the MainMenu handlers can still see which key
		/// was clicked. IsAppLock runs for every button press and shows its message even on a
		/// right-click, but only a left-click opens the editor.
		/// </summary>
		private void btnCommon_MouseDown(object sender, MouseEventArgs e)
		{
			picCommon = (ImageButton)sender;
			int buttonTag = Convert.ToInt16(picCommon.Tag);
			if (!IsAppLock(m_sSeltCogDir))
			{
				if (e.Button == MouseButtons.Left)
				{
					moreKeyFuction(buttonTag);
				}
			}
		}

		/// <summary>
		/// Tags 0 to 2 light the connecting line drawn to the middle, G1 or G2 button; other tags
		/// change nothing. The handler also sets picCommon, so a menu opened on this button targets
		/// it.
		/// </summary>
		private void btnCommon_MouseEnter(object sender, EventArgs e)
		{
			picCommon = (ImageButton)sender;
			int buttonTag = Convert.ToInt16(picCommon.Tag);
			switch (buttonTag)
			{
				case 0:
					picLineMid.NormalImage = OBTAFEN.Properties.Resources.LineMiding;
					break;
				case 1:
					picLineOne.NormalImage = OBTAFEN.Properties.Resources.LineOneing;
					break;
				case 2:
					picLineTwo.NormalImage = OBTAFEN.Properties.Resources.LineTwoing;
					break;
			}
		}
		private void btnCommon_MouseLeave(object sender, EventArgs e)
		{
			picCommon = (ImageButton)sender;
			int buttonTag = Convert.ToInt16(picCommon.Tag);
			switch (buttonTag)
			{
				case 0:
					picLineMid.NormalImage = OBTAFEN.Properties.Resources.LineMid;
					break;
				case 1:
					picLineOne.NormalImage = OBTAFEN.Properties.Resources.LineOne;
					break;
				case 2:
					picLineTwo.NormalImage = OBTAFEN.Properties.Resources.LineTwo;
					break;
			}
		}
		/// <summary>
		/// This handler relies on picCommon having been set by the enter or press handler of the
		/// button that opened the menu. The same lock rule as a left-click applies.
		/// </summary>
		private void toolStripEditMainItem_Click(object sender, EventArgs e)
		{
			int buttonTag = Convert.ToInt16(picCommon.Tag);
			bool islock = IsAppLock(m_sSeltCogDir);
			if (!islock)
			{
				moreKeyFuction(buttonTag);
			}
		}

		private void toolStripRestoreItem_Click(object sender, EventArgs e)
		{
			int buttonTag = Convert.ToInt16(picCommon.Tag);
			bool islock = IsAppLock(m_sSeltCogDir);
			if (!islock)
			{
				RestoreSelectedKey(buttonTag);
			}
		}
		//还原指定按键
		public int RestoreSelectedKey(int commandDataTag)
		{
			// Each slot gets a fixed default code: 0→2, 1→4, 2→5, 3→6, 4→7, with its label taken
			// from liCurrentLan. _conKeyVar is not touched; the values reach it when ApplyOkPro
			// copies commandTemData. A tag outside 0 to 4 changes nothing, but the return
			// statement then throws IndexOutOfRangeException.
			switch (commandDataTag)
			{
				case 0:
					commandTemData[0] = 2;
					commandData[0] = commandTemData[0];
					btnMiddle.Text = FrmMain.FrmMy.liCurrentLan[49];
					break;
				case 1:
					commandTemData[1] = 4;
					commandData[1] = commandTemData[1];
					btnG1.Text = FrmMain.FrmMy.liCurrentLan[51];
					break;
				case 2:
					commandTemData[2] = 5;
					commandData[2] = commandTemData[2];
					btnG2.Text = FrmMain.FrmMy.liCurrentLan[52];
					break;
				case 3:
					commandData[3] = 6;
					btnUpRoll.Text = FrmMain.FrmMy.liCurrentLan[56];
					break;
				case 4:
					commandData[4] = 7;
					btnDownRoll.Text = FrmMain.FrmMy.liCurrentLan[57];
					break;
			}
			return commandData[commandDataTag];
		}
		//还原初始化按键
		public int RestoreInitKey(int likeyDataTag)
		{
			// This method is indexed by key position (2 middle, 3 roll up, 4 roll down, 5 G1, 6
			// G2) instead of by button Tag. Example: 5 resets G1 to 4 and returns 4. Any other
			// value changes nothing and returns 0.
			int temData = 0;
			switch (likeyDataTag)
			{
				case 2:
					commandTemData[0] = 2;
					commandData[0] = commandTemData[0];
					btnMiddle.Text = FrmMain.FrmMy.liCurrentLan[49];
					temData = commandData[0];
					break;
				case 3:
					commandData[3] = 6;
					btnUpRoll.Text = FrmMain.FrmMy.liCurrentLan[56];
					temData = commandData[3];
					break;
				case 4:
					commandData[4] = 7;
					btnDownRoll.Text = FrmMain.FrmMy.liCurrentLan[57];
					temData = commandData[4];
					break;
				case 5:
					commandTemData[1] = 4;
					commandData[1] = commandTemData[1];
					btnG1.Text = FrmMain.FrmMy.liCurrentLan[51];
					temData = commandData[1];
					break;
				case 6:
					commandTemData[2] = 5;
					commandData[2] = commandTemData[2];
					btnG2.Text = FrmMain.FrmMy.liCurrentLan[52];
					temData = commandData[2];
					break;
			}
			return temData;
		}
		/// <summary>
		/// 还原默认按键
		/// </summary>
		public void RestoreKeyDefault()
		{
			// Unlike RestoreSelectedKey, this method also writes the middle, G1 and G2 defaults
			// into _conKeyVar, so the change is visible without ApplyOkPro.
			_conKeyVar[(int)KeyVar.Middle] = 2;
			_conKeyVar[(int)KeyVar.G1] = 4;
			_conKeyVar[(int)KeyVar.G2] = 5;
			commandTemData[0] = 2;
			commandTemData[1] = 4;
			commandTemData[2] = 5;
			commandData[0] = commandTemData[0];
			commandData[1] = commandTemData[1];
			commandData[2] = commandTemData[2];
			commandData[3] = 6;
			commandData[4] = 7;
			btnMiddle.Text = FrmMain.FrmMy.liCurrentLan[49];
			btnG1.Text = FrmMain.FrmMy.liCurrentLan[51];
			btnG2.Text = FrmMain.FrmMy.liCurrentLan[52];
			btnUpRoll.Text = FrmMain.FrmMy.liCurrentLan[56];
			btnDownRoll.Text = FrmMain.FrmMy.liCurrentLan[57];
		}

		/// <summary>
		/// Input 65 to 90 maps linearly; for example 65 returns 4 and 90 returns 29. Other inputs
		/// go through the table. Entries marked as special get bit 15 (32768) ORed onto their code;
		/// for example 160 gives 32768 | 2 = 32770. An input not listed leaves both parts at 0 and
		/// returns 0.
		/// </summary>
		public int mapkey(byte tem)
		{
			byte scanCode = 0;
			int extenkey = 0;
			if (tem <= 90 && tem >= 65)
			{
				return tem - 61;
			}
			else
			{
				switch (tem)
				{
					case 27:
						scanCode = 0x29; break;
					case 112:
						scanCode = 0x3A; break;
					case 113:
						scanCode = 0x3B; break;
					case 114:
						scanCode = 0x3C; break;
					case 115:
						scanCode = 0x3D; break;
					case 116:
						scanCode = 0x3E; break;
					case 117:
						scanCode = 0x3F; break;
					case 118:
						scanCode = 0x40; break;
					case 119:
						scanCode = 0x41; break;
					case 120:
						scanCode = 0x42; break;
					case 121:
						scanCode = 0x43; break;
					case 122:
						scanCode = 0x44; break;
					case 123:
						scanCode = 0x45; break;
					case 44:
						scanCode = 0x46; break;
					case 145:
						scanCode = 0x47; break;
					case 19:
						scanCode = 0x48; break;
					case 192:
						scanCode = 0x35; break;
					case 49:
						scanCode = 0x1E; break;
					case 50:
						scanCode = 0x1F; break;
					case 51:
						scanCode = 0x20; break;
					case 52:
						scanCode = 0x21; break;
					case 53:
						scanCode = 0x22; break;
					case 54:
						scanCode = 0x23; break;
					case 55:
						scanCode = 0x24; break;
					case 56:
						scanCode = 0x25; break;
					case 57:
						scanCode = 0x26; break;
					case 48:
						scanCode = 0x27; break;
					case 189:
						scanCode = 0x2D; break;
					case 187:
						scanCode = 0x2E; break;
					case 8:
						scanCode = 0x2A; break;
					case 45:
						scanCode = 0x49; break;
					case 36:
						scanCode = 0x4A; break;
					case 33:
						scanCode = 0x4B; break;
					case 9:
						scanCode = 0x2B; break;
					case 219:
						scanCode = 0x2F; break;

					case 221:
						scanCode = 0x30; break;
					case 13:
						scanCode = 0x28; break;
					case 46:
						scanCode = 0x4C; break;
					case 35:
						scanCode = 0x4D; break;
					case 34:
						scanCode = 0x4E; break;
					case 20:
						scanCode = 0x39; break;
					case 186:
						scanCode = 0x33; break;
					case 222:
						scanCode = 0x34; break;
					case 220:
						scanCode = 0x31; break;

					case 160://左shift做特殊处理，扩展键值为32768，实际键值为2
						scanCode = 0x02;//左shift
						extenkey = 32768;
						break;

					case 188:
						scanCode = 0x36; break;
					case 190:
						scanCode = 0x37; break;
					case 191:
						scanCode = 0x38; break;

					case 161://右shift做特殊处理，扩展键值为32768，实际键值为32
						scanCode = 0x20;//右shift
						extenkey = 32768;
						break;
					case 38:
						scanCode = 0x52; break;

					case 162://左Ctrl做特殊处理，扩展键值为32768，实际键值为1
						scanCode = 0x01;//左Ctrl
						extenkey = 32768;
						break;
					case 92:
						scanCode = 0x80;//右windows键
						extenkey = 32768;
						break;
					case 164://左Alt做特殊处理，扩展键值为32768，实际键值为4
						scanCode = 0x04;//左Alt
						extenkey = 32768;
						break;
					case 32:
						scanCode = 0x2C;//空格键
						break;
					case 165://右Alt做特殊处理，扩展键值为32768，实际键值为64
						scanCode = 0x40;//右Alt
						extenkey = 32768;
						break;
					case 93:
						scanCode = 0x65;// 菜单图标
						break;
					case 91://左windows键做特殊处理，扩展键值为32768，实际键值为8
						scanCode = 0x08;//左windows键
						extenkey = 32768;
						break;
					case 163://右Ctrl做特殊处理，扩展键值为32768，实际键值为16
						scanCode = 0x10;//右Ctrl
						extenkey = 32768;
						break;
					case 37:
						scanCode = 0x50; break;
					case 40:
						scanCode = 0x51; break;
					case 39:
						scanCode = 0x4F; break;
					case 144:
						scanCode = 0x53; break;
					case 111:
						scanCode = 0x54; break;
					case 106:
						scanCode = 0x55; break;
					case 109:
						scanCode = 0x56; break;
					case 103:
						scanCode = 0x5F; break;
					case 104:
						scanCode = 0x60; break;
					case 105:
						scanCode = 0x61; break;
					case 107:
						scanCode = 0x57; break;
					case 100:
						scanCode = 0x5C; break;
					case 101:
						scanCode = 0x5D; break;
					case 102:
						scanCode = 0x5E; break;
					case 97:
						scanCode = 0x59; break;
					case 98:
						scanCode = 0x5A; break;
					case 99:
						scanCode = 0x5B; break;
					case 130:
						scanCode = 0x58; break;
					case 96:
						scanCode = 0x62; break;
					case 110:
						scanCode = 0x63; break;
				}

				// extenkey is still 0 for entries without the special handling, so for those the
				// result is the plain table value.
				extenkey |= scanCode;
				return extenkey;
			}
		}

		/// <summary>
		/// keyTag uses the same 0 to 4 slot numbering as the button Tags. The label takes
		/// selectname and the slot takes selectdata. Any other keyTag changes nothing.
		/// </summary>
		public void ReveData(int keyTag, int selectdata, string selectname, ArrayList adKeyRecord)
		{
			if (adKeyRecord == null)
			{
				adKeyRecord = new ArrayList();
			}
			switch (keyTag)
			{
				case 0:
					commandTemData[0] = selectdata;
					btnMiddle.Text = selectname;
					commandData[0] = commandTemData[0];
					break;
				case 1:
					commandTemData[1] = selectdata;
					btnG1.Text = selectname;
					commandData[1] = commandTemData[1];
					break;
				case 2:
					commandTemData[2] = selectdata;
					btnG2.Text = selectname;
					commandData[2] = commandTemData[2];
					break;
				case 3:
					btnUpRoll.Text = selectname;
					commandData[3] = selectdata;
					break;
				case 4:
					btnDownRoll.Text = selectname;
					commandData[4] = selectdata;
					break;
			}
		}

		//默认确定操作（程序启动，更改配置，还原默认菜单）
		public void ApplyOkPro()
		{
			// The setup page values are copied first. The middle, G1 and G2 codes are then written
			// from KeyVar.Middle onward, so if the ranges overlap, the key codes win. The macro,
			// text and open lists are then reloaded from the selected file, and GetCurData takes a
			// snapshot. This method requires setupFrm to exist.
			for (int i = 0; i < FrmMain.FrmMy.setupFrm.SetupData.Length; i++)
			{
				_conKeyVar[i] = FrmMain.FrmMy.setupFrm.SetupData[i];
			}

			for (int i = 0; i < commandTemData.Length; i++)
			{
				_conKeyVar[(int)KeyVar.Middle + i] = commandTemData[i];
			}

			#region 初始化普通宏
			InitKeyboardMacros(m_sSeltCogDir);
			#endregion

			#region 初始化文本命令
			InitTextCommands(m_sSeltCogDir);
			#endregion

			#region 文本列表
			InitOpenCommands(m_sSeltCogDir);
			#endregion

			GetCurData();
		}
		//应用系统设置
		public void OrderMouse()
		{
			// Each system setting is applied only when its value is positive. For example, a
			// tracking value of 5 sends speed 10, and a double-click value of 4 sends 400 ms. Any
			// exception is caught, which silently skips the remaining steps.
			byte[] tempData = new byte[8];
			try
			{
				if (_conKeyVar[(int)KeyVar.Tracking] > 0)
				{
					int pvParam = _conKeyVar[(int)KeyVar.Tracking] * 2;
					FileIO.SystemParametersInfo
						(FileIO.SPI_SETMOUSESPEED, pvParam, pvParam, SPIF_TELLALL);
				}
				if (_conKeyVar[(int)KeyVar.Wheel] > 0)//鼠标滚轮
				{
					if (FrmMain.FrmMy.wheelvalue == 1)
					{
						// In mode 1 the scroll count is −1, the WHEEL_PAGESCROLL value, so each
						// wheel notch scrolls a screen instead of a number of lines.
						FileIO.SystemParametersInfo(SPI_SETWHEELSCROLLLINES, -1, 0, SPIF_TELLALL);
					}
					else if (FrmMain.FrmMy.wheelvalue == 0)
					{
						int pv = _conKeyVar[(int)KeyVar.Wheel];
						FileIO.SystemParametersInfo(SPI_SETWHEELSCROLLLINES, pv, ref pv, SPIF_TELLALL);
						// The count typed on the setup page is applied after the stored one, so
						// the setup page value is the one that ends up in effect. Text that is
						// not a number leaves the stored count, and the double-click step still
						// runs.
						int typed;
						if (int.TryParse(FrmMain.FrmMy.setupFrm.textBox.Text, out typed))
							FileIO.SystemParametersInfo(SPI_SETWHEELSCROLLLINES, typed, 0, SPIF_TELLALL);
					}
				}
				if (_conKeyVar[(int)KeyVar.Dbclick] > 0)//双击速度
				{
					FileIO.SystemParametersInfo(FileIO.SPI_SETDOUBLECLICKTIME, _conKeyVar[(int)KeyVar.Dbclick] * 100, 0, SPIF_TELLALL);
				}

			}
			catch (System.Exception)
			{
			}
		}
		#endregion

		#region  加载命令

		/// <summary>
		/// 获取新命令的位置
		/// </summary>
		/// <returns></returns>
		public Point GetCommandPosition()
		{
			// Buttons are laid out four per row in 107 × 24 cells with a 10-pixel left margin. For
			// example, with 5 existing buttons the new one goes to column 1, row 1, at (117, 24).
			// The scroll offset is subtracted because child locations in an auto-scrolling panel
			// are relative to the visible area.
			int Cindex = panelCommandName.Controls.Count;
			int positionX = 0;
			int positionY = 0;
			if (Cindex % 4 == 0)
			{
				positionX = Cindex % 4 * 102 + 5 * (Cindex % 4);
				positionY = Cindex / 4 * 19 + 5 * (Cindex / 4);
			}
			else
			{
				positionX = Cindex % 4 * 102 + 5 * (Cindex % 4);
				positionY = Cindex / 4 * 19 + 5 * (Cindex / 4);
			}
			return new Point(positionX + 10, positionY - panelCommandName.VerticalScroll.Value);
		}

		/// <summary>
		/// 创建命令按钮
		/// </summary>
		/// <param name="CommandName">按钮名称 </param>
		/// <param name="CommandText">按钮文本 </param>
		/// <param name="CommandData">按钮数据 </param>
		public void CreateCommandBtn(string CommandName, string CommandText, string CommandData)
		{
			// The Tag is stored as an Int16 parsed from CommandData, and a non-numeric value
			// throws. The 102 × 19 size matches the cell width in GetCommandPosition and the drag
			// bounds tested in imageButton_MouseMove.
			ImageButton _commandBtn = new ImageButton();
			_commandBtn.Name = CommandName;
			_commandBtn.Text = CommandText;
			_commandBtn.Tag = Convert.ToInt16(CommandData);
			_commandBtn.IsSmall = true;
			_commandBtn.BackColor = Color.Black;
			_commandBtn.DialogResult = DialogResult.None;
			_commandBtn.Font = new System.Drawing.Font("Arial", 8.0F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
			_myCommon.LoadCommandIcon(_commandBtn, CommandData);
			_commandBtn.Location = GetCommandPosition();
			_commandBtn.Size = new System.Drawing.Size(102, 19);
			_commandBtn.TabStop = false;
			_commandBtn.ToolTipText = null;
			_commandBtn.MouseDown += new MouseEventHandler(imageButton_MouseDown);
			_commandBtn.MouseUp += new MouseEventHandler(imageButton_MouseUp);
			_commandBtn.MouseMove += new MouseEventHandler(imageButton_MouseMove);
			_commandBtn.GotFocus += new EventHandler(imageButton_GotFocus);
			_commandBtn.LostFocus += new EventHandler(imageButton_LostFocus);
			panelCommandName.Controls.Add(_commandBtn);
		}

		/// <summary>
		/// 添加命令
		/// </summary>
		/// <param name="CommandData"></param>
		/// <param name="CommandText"></param>
		/// <returns></returns>
		public bool addCommand(int CommandData, string CommandText)
		{
			// The button name is derived from the code; for example, 305 becomes "imageButton305".
			// TraversalCommands sets isSameCommand for a code that already exists in the file. In
			// that case a warning is shown, nothing is written, and false is returned. Otherwise
			// the button is added and then written to the file.
			string CommandBtnName = "imageButton" + CommandData.ToString();
			string CommandBtnText = CommandText;
			string CommandBtnData = CommandData.ToString();
			string[] CommandDetail = new string[] { CommandBtnName, CommandBtnText, CommandBtnData };
			_myXml.TraversalCommands(m_sSeltCogDir, CommandData.ToString());
			if (!_myXml.isSameCommand)
			{
				CreateCommandBtn(CommandBtnName, CommandBtnText, CommandBtnData);
				_myXml.WriteCommand(m_sSeltCogDir, CommandDetail);
				return true;
			}
			else
			{
				commandMsgBox = new ControlExs.QQMessageBox(FrmMain.FrmMy.liCurrentLan[123], "", QQMessageBoxIcon.Warning, QQMessageBoxButtons.OK);
				commandMsgBox.ShowDialog();
				return false;
			}
		}
		/// <summary>
		/// 编辑命令
		/// </summary>
		/// <param name="CommandData"></param>
		/// <param name="CommandText"></param>
		/// <returns></returns>
		public bool editCommand(int CommandData, string CommandText)
		{
			// This method acts on the command last pressed. The old name is captured before
			// renaming so that EditCommand can find the existing entry. The Tag is set as a string
			// here while CreateCommandBtn stores an Int16; every reader uses Convert.ToInt16,
			// which accepts both forms.
			string lastname = imageButtonCommand.Name;
			string CommandBtnName = "imageButton" + CommandData.ToString();
			string CommandBtnText = CommandText;
			string CommandBtnData = CommandData.ToString();
			string[] CommandDetail = new string[] { CommandBtnName, CommandBtnText, CommandBtnData };
			_myXml.TraversalCommands(m_sSeltCogDir, CommandData.ToString());
			if (!_myXml.isSameCommand)
			{
				imageButtonCommand.Name = CommandBtnName;
				imageButtonCommand.Text = CommandBtnText;
				imageButtonCommand.Tag = CommandBtnData;
				_myCommon.LoadCommandIcon(imageButtonCommand, CommandData.ToString());
				_myXml.EditCommand(m_sSeltCogDir, lastname, CommandDetail);
				return true;
			}
			else
			{
				commandMsgBox = new ControlExs.QQMessageBox(FrmMain.FrmMy.liCurrentLan[123], "", QQMessageBoxIcon.Warning, QQMessageBoxButtons.OK);
				commandMsgBox.ShowDialog();
				return false;
			}

		}

		#endregion

		#region btnAddCommand,btnDelAll事件
		private void btnAddCommand_Click(object sender, EventArgs e)
		{
			if (commandeditFrm != null)
			{
				commandeditFrm.Close();
			}
			commandeditFrm = new CommandEditForm(0, 2, m_arrayKeyRecordList, 3);
			commandeditFrm._mycommandFrm = this;
			commandeditFrm.ShowDialog();
		}
		/// <summary>
		/// 删除所有命令
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnDelAll_Click(object sender, EventArgs e)
		{
			// Commands are removed from the file and then from the panel only when the user
			// confirms with OK.
			commandMsgBox = new ControlExs.QQMessageBox(FrmMain.FrmMy.liCurrentLan[124], "Hints", QQMessageBoxIcon.Question, QQMessageBoxButtons.OKCancel);
			commandMsgBox.ShowDialog();
			if (commandMsgBox.DialogResult == DialogResult.OK)
			{
				_myXml.DeleteAllCommands(m_sSeltCogDir);
				panelCommandName.Controls.Clear();
			}
		}
		#endregion

		#region imageButonCommand事件

		/// <summary>
		/// 设置鼠标拖动状态
		/// </summary>
		public void SetStatus()
		{
			// This method lets other forms end a drag state, so that the next MouseUp does not
			// treat the release as a drop.
			m_bcmdMove = false;
		}

		/// <summary>
		/// 设置光标
		/// </summary>
		/// <param name="cursor"></param>
		/// <param name="hotPoint"></param>
		/// <returns></returns>
		public System.Windows.Forms.Cursor SetCursor(System.Drawing.Bitmap cursor, System.Drawing.Point hotPoint)
		{
			// The cursor is built from the bitmap's icon handle, and a new handle is created on
			// each call.
			System.Windows.Forms.Cursor _cursor = new System.Windows.Forms.Cursor(cursor.GetHicon());
			return _cursor;
		}

		/// <summary>
		/// 鼠标按下的事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void imageButton_MouseDown(object sender, MouseEventArgs e)
		{
			// The drag flag is cleared and imageButtonCommand is set, so the menus and MouseUp act
			// on this button. On a left press, the cursor and pressed image are chosen by the
			// half-open range [limit[k], limit[k+1]) that contains the Tag. The range from
			// limit[4] to limit[5] is not tested. Any other mouse button opens CommandMenu.
			m_bcmdMove = false;

			imageButtonCommand = (ImageButton)sender;
			int CommandDataTag = Convert.ToInt16(imageButtonCommand.Tag);
			if (e.Button == MouseButtons.Left)
			{
				if (CommandDataTag >= Common.limit[0]
					&& CommandDataTag < Common.limit[1])
				{
					this.Cursor = SetCursor(OBTAFEN.Properties.Resources.smallMouse, new Point(0, 0));
					imageButtonCommand.NormalImage = OBTAFEN.Properties.Resources.btnmouseHover;
				}
				if (CommandDataTag >= Common.limit[1]
				   && CommandDataTag < Common.limit[2])
				{
					this.Cursor = SetCursor(OBTAFEN.Properties.Resources.smallExOther, new Point(0, 0));
					imageButtonCommand.NormalImage = OBTAFEN.Properties.Resources.btnExOtherHover;
				}
				if (CommandDataTag >= Common.limit[2]
				   && CommandDataTag < Common.limit[3])
				{
					this.Cursor = SetCursor(OBTAFEN.Properties.Resources.smallMedia, new Point(0, 0));
					imageButtonCommand.NormalImage = OBTAFEN.Properties.Resources.btnmediaHover;
				}
				if (CommandDataTag >= Common.limit[3]
				   && CommandDataTag < Common.limit[4])
				{
					this.Cursor = SetCursor(OBTAFEN.Properties.Resources.smallHot, new Point(0, 0));
					imageButtonCommand.NormalImage = OBTAFEN.Properties.Resources.btnhotHover;
				}
				if (CommandDataTag >= Common.limit[5]
				   && CommandDataTag < Common.limit[6])
				{
					this.Cursor = SetCursor(OBTAFEN.Properties.Resources.smallHook, new Point(0, 0));
					imageButtonCommand.NormalImage = OBTAFEN.Properties.Resources.btnhookHover;
				}
				if (CommandDataTag >= Common.limit[6]
				   && CommandDataTag < Common.limit[7])
				{
					this.Cursor = SetCursor(OBTAFEN.Properties.Resources.smallText, new Point(0, 0));
					imageButtonCommand.NormalImage = OBTAFEN.Properties.Resources.btntextHover;
				}
				if (CommandDataTag >= Common.limit[7]
				   && CommandDataTag < Common.limit[8])
				{
					this.Cursor = SetCursor(OBTAFEN.Properties.Resources.smallFast, new Point(0, 0));
					imageButtonCommand.NormalImage = OBTAFEN.Properties.Resources.btnfastHover;
				}
			}
			else
			{
				CommandMenu.Show(imageButtonCommand, e.Location);
			}
		}

		/// <summary>
		/// 鼠标松开的事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void imageButton_MouseUp(object sender, MouseEventArgs e)
		{
			// Drop hits are tested against this control's coordinates with strict inequalities, so
			// the targets' edge pixels do not count. Only the middle, G1 and G2 buttons accept
			// drops. SaveFile(CmdSave) runs on every release, with or without a drag, and it does
			// not move the CancelKeys baseline.
			if (m_bcmdMove)
			{
				imageButtonCommand = (ImageButton)sender;
				Point location = this.PointToClient(Control.MousePosition);
				if (location.X > btnMiddle.Location.X
					&& location.X < btnMiddle.Location.X + btnMiddle.Width
					&& location.Y > btnMiddle.Location.Y
					&& location.Y < btnMiddle.Location.Y + btnMiddle.Height)
				{
					btnMiddle.Text = imageButtonCommand.Text;
					commandTemData[0] = Convert.ToInt16(imageButtonCommand.Tag);
					commandData[0] = commandTemData[0];
				}
				if (location.X > btnG1.Location.X
					&& location.X < btnG1.Location.X + btnG1.Width
					&& location.Y > btnG1.Location.Y
					&& location.Y < btnG1.Location.Y + btnG1.Height)
				{
					btnG1.Text = imageButtonCommand.Text;
					commandTemData[1] = Convert.ToInt16(imageButtonCommand.Tag);
					commandData[1] = commandTemData[1];
				}
				if (location.X > btnG2.Location.X
					&& location.X < btnG2.Location.X + btnG2.Width
					&& location.Y > btnG2.Location.Y
					&& location.Y < btnG2.Location.Y + btnG2.Height)
				{
					btnG2.Text = imageButtonCommand.Text;
					commandTemData[2] = Convert.ToInt16(imageButtonCommand.Tag);
					commandData[2] = commandTemData[2];
				}
				imageButtonCommand = null;
				imageButton_LostFocus(sender, e);
			}
			m_bcmdMove = false;
			this.Cursor = Cursors.Default;
			SaveFile(CmdSaveType.CmdSave);
		}

		/// <summary>
		/// 鼠标移动的事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void imageButton_MouseMove(object sender, MouseEventArgs e)
		{
			// e is relative to the pressed button. Leaving x 0 to 111 or y 0 to 19 starts a drag,
			// so up to 9 pixels past the 102-pixel width still counts as inside. While dragging,
			// each target shows its highlighted image only while the pointer is over it.
			Point location = this.PointToClient(Control.MousePosition);
			if (e.X < 0 || e.X > 111 || e.Y < 0 || e.Y > 19)//超出按钮范围，进入拖动状态
			{
				m_bcmdMove = true;
				if (location.X > btnMiddle.Location.X
						&& location.X < btnMiddle.Location.X + btnMiddle.Width
						&& location.Y > btnMiddle.Location.Y
						&& location.Y < btnMiddle.Location.Y + btnMiddle.Height)
				{
					btnMiddle.NormalImage = OBTAFEN.Properties.Resources.BtnKeying;
				}
				else
				{
					btnMiddle.NormalImage = OBTAFEN.Properties.Resources.BtnKey;
				}

				if (location.X > btnG1.Location.X
						&& location.X < btnG1.Location.X + btnG1.Width
						&& location.Y > btnG1.Location.Y
						&& location.Y < btnG1.Location.Y + btnG1.Height)
				{
					btnG1.NormalImage = OBTAFEN.Properties.Resources.BtnMiding;
				}
				else
				{
					btnG1.NormalImage = OBTAFEN.Properties.Resources.BtnMid;
				}
				if (location.X > btnG2.Location.X
						&& location.X < btnG2.Location.X + btnG2.Width
						&& location.Y > btnG2.Location.Y
						&& location.Y < btnG2.Location.Y + btnG2.Height)
				{
					btnG2.NormalImage = OBTAFEN.Properties.Resources.BtnMiding;
				}
				else
				{
					btnG2.NormalImage = OBTAFEN.Properties.Resources.BtnMid;
				}
			}
		}
		/// <summary>
		/// FocusCommand gets 0 when a command gains focus and 1 when it loses focus. MouseUp also
		/// calls the lost-focus handler directly after a drop.
		/// </summary>
		private void imageButton_GotFocus(object sender, EventArgs e)
		{
			ImageButton btnCommon = (ImageButton)sender;
			int currBtnTag = Convert.ToInt16(btnCommon.Tag);
			_myCommon.FocusCommand(btnCommon, currBtnTag, 0);
		}
		private void imageButton_LostFocus(object sender, EventArgs e)
		{
			ImageButton btnCommon = (ImageButton)sender;
			int currBtnTag = Convert.ToInt16(btnCommon.Tag);
			_myCommon.FocusCommand(btnCommon, currBtnTag, 1);
		}

		//删除命令
		private void ToolStripDelCommand_Click(object sender, EventArgs e)
		{
			// After the entry is deleted by its Text, the whole panel is cleared and reloaded, so
			// the remaining buttons close the gap through GetCommandPosition.
			if (imageButtonCommand != null)
			{
				commandMsgBox = new ControlExs.QQMessageBox(FrmMain.FrmMy.liCurrentLan[125], "", QQMessageBoxIcon.Question, QQMessageBoxButtons.OKCancel);
				commandMsgBox.ShowDialog();
				if (commandMsgBox.DialogResult == DialogResult.OK)
				{
					_myXml.DeleteCommand(m_sSeltCogDir, imageButtonCommand.Text);
					panelCommandName.Controls.Remove(imageButtonCommand);
					imageButtonCommand = null;
					panelCommandName.Controls.Clear();
					LoadCmd(m_sSeltCogDir);
				}
			}
			else
			{
				commandMsgBox = new ControlExs.QQMessageBox(FrmMain.FrmMy.liCurrentLan[126], "", QQMessageBoxIcon.Warning, QQMessageBoxButtons.OK);
				commandMsgBox.ShowDialog();
			}
		}
		/// <summary>
		/// 编辑已加载命令
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ToolStripEditCommand_Click(object sender, EventArgs e)
		{
			// This handler relies on imageButtonCommand having been set by the right-press that
			// opened CommandMenu, and it passes that button's code to the editor.
			commandeditFrm = new CommandEditForm(7, Convert.ToInt16(imageButtonCommand.Tag), m_arrayKeyRecordList, Common.addcommandmode[2]);
			commandeditFrm._mycommandFrm = this;
			commandeditFrm.ShowDialog();
		}
		/// <summary>
		/// This method rebuilds the command list from the file. Callers use it after editing so
		/// that the panel matches the stored order.
		/// </summary>
		public void UpdataCommands()
		{
			panelCommandName.Controls.Remove(imageButtonCommand);
			imageButtonCommand = null;
			panelCommandName.Controls.Clear();
			LoadCmd(m_sSeltCogDir);
		}
		#endregion

		#region 应用程序列表

		/// <summary>
		/// The config details are re-read on every call. The method returns true, after showing a
		/// warning, only when the locked flag is "1" and a process with the stored name is running.
		/// </summary>
		private bool IsAppLock(string SeltConfigDir)
		{
			_myXml.ReadConfigDetail(SeltConfigDir);
			string MonitorProgram = _myXml.liConfigDetail[(int)ConfigInfo.processName];
			string islock = _myXml.liConfigDetail[(int)ConfigInfo.locked];
			if (islock == "1")
			{
				// Process names have no ".exe" extension, so the stored name must match them in
				// that form.
				if (Process.GetProcessesByName(MonitorProgram).Length > 0)
				{
					commandMsgBox = new ControlExs.QQMessageBox(FrmMain.FrmMy.liCurrentLan[127], "", QQMessageBoxIcon.Warning, QQMessageBoxButtons.OK);
					commandMsgBox.ShowDialog();
					return true;
				}

			}
			return false;
		}
		#endregion

		#region 新增配置方案
		/// <summary>
		/// The add dialog is created fresh on each click.
		/// </summary>
		private void btnAdd_Click(object sender, EventArgs e)
		{
			addconfigFrm = new AddConfigForm();
			addconfigFrm._mycommandFrm = this;
			addconfigFrm.ShowDialog();
		}
		#endregion

		#region 导入，导出配置
		private void btnPutin_Click(object sender, EventArgs e)
		{
			putinconfigFrm = new OBTAFEN.MainConfigFileBox.PutinConfigForm();
			putinconfigFrm._mycommandFrm = this;
			putinconfigFrm.ShowDialog();
		}

		/// <summary>
		/// The dialog is created either way but is shown only when a configuration name is
		/// selected.
		/// </summary>
		private void btnPutout_Click(object sender, EventArgs e)
		{
			putoutconfigFrm = new OBTAFEN.MainConfigFileBox.PutoutConfigForm();
			putoutconfigFrm._mycommandFrm = this;
			if (m_sSeltCogName.Length > 0)
			{
				putoutconfigFrm.ShowDialog();
			}
			else
			{
				commandMsgBox = new ControlExs.QQMessageBox(FrmMain.FrmMy.liCurrentLan[128], "", QQMessageBoxIcon.Warning, QQMessageBoxButtons.OK);
				commandMsgBox.ShowDialog();
			}
		}
		/// <summary>
		/// The file lists the seven key names read from the selected file, followed by the
		/// configuration name. The path returned by WriteFile is then opened. Any exception is
		/// caught and ignored.
		/// </summary>
		private void btnPrint_Click(object sender, EventArgs e)
		{
			try
			{
				if (m_sSeltCogName.Length > 0)
				{
					_myXml.ReadKeys(m_sSeltCogDir);
					List<string> liKeys = new List<string>();
					for (int i = 0; i < 7; i++)
					{
						liKeys.Add(_myXml.liKeyName[i]);
					}
					liKeys.Add(m_sSeltCogName);
					string path = _myCommon.WriteFile(liKeys);
					_myCommon.OpenIE(path);
				}
				else
				{
					commandMsgBox = new ControlExs.QQMessageBox(FrmMain.FrmMy.liCurrentLan[128], "", QQMessageBoxIcon.Warning, QQMessageBoxButtons.OK);
					commandMsgBox.ShowDialog();
				}
			}
			catch (Exception)
			{
			}
		}
		#endregion

		#region 配置菜单

		/// <summary>
		/// When isnew is true, the previously selected slot is drawn as unselected first, so the
		/// new slot can take the highlight. An index above 7 only has that effect. The slot for the
		/// current configuration becomes imageButtonConfigEx.
		/// </summary>
		public void AddConfigImg(int index, string ConfigName, string ConfigIcon, bool iscurrentconfig, bool isnew)
		{
			if (isnew)
			{
				imageButtonConfigEx.NormalImage = OBTAFEN.Properties.Resources.ConfigBtn;
			}
			switch (index)
			{
				case 0:
					configZero.ToolTipText = ConfigName;
					configZero.BackgroundImage = _myCommon.LoadConfigIcon(ConfigIcon);
					configZero.HoverImage = OBTAFEN.Properties.Resources.ConfigBtning;
					if (iscurrentconfig)
					{
						configZero.NormalImage = OBTAFEN.Properties.Resources.ConfigBtning;
						imageButtonConfigEx = configZero;
					}
					else
					{
						configZero.NormalImage = OBTAFEN.Properties.Resources.ConfigBtn;
					}
					break;
				case 1:
					configOne.ToolTipText = ConfigName;
					configOne.BackgroundImage = _myCommon.LoadConfigIcon(ConfigIcon);
					configOne.HoverImage = OBTAFEN.Properties.Resources.ConfigBtning;
					if (iscurrentconfig)
					{
						configOne.NormalImage = OBTAFEN.Properties.Resources.ConfigBtning;
						imageButtonConfigEx = configOne;
					}
					else
					{
						configOne.NormalImage = OBTAFEN.Properties.Resources.ConfigBtn;
					}
					break;
				case 2:
					configTwo.ToolTipText = ConfigName;
					configTwo.BackgroundImage = _myCommon.LoadConfigIcon(ConfigIcon);
					configTwo.HoverImage = OBTAFEN.Properties.Resources.ConfigBtning;
					if (iscurrentconfig)
					{
						configTwo.NormalImage = OBTAFEN.Properties.Resources.ConfigBtning;
						imageButtonConfigEx = configTwo;
					}
					else
					{
						configTwo.NormalImage = OBTAFEN.Properties.Resources.ConfigBtn;
					}
					break;
				case 3:
					configThree.ToolTipText = ConfigName;
					configThree.BackgroundImage = _myCommon.LoadConfigIcon(ConfigIcon);
					configThree.HoverImage = OBTAFEN.Properties.Resources.ConfigBtning;
					if (iscurrentconfig)
					{
						configThree.NormalImage = OBTAFEN.Properties.Resources.ConfigBtning;
						imageButtonConfigEx = configThree;
					}
					else
					{
						configThree.NormalImage = OBTAFEN.Properties.Resources.ConfigBtn;
					}
					break;
				case 4:
					configFour.ToolTipText = ConfigName;
					configFour.BackgroundImage = _myCommon.LoadConfigIcon(ConfigIcon);
					configFour.HoverImage = OBTAFEN.Properties.Resources.ConfigBtning;
					if (iscurrentconfig)
					{
						configFour.NormalImage = OBTAFEN.Properties.Resources.ConfigBtning;
						imageButtonConfigEx = configFour;
					}
					else
					{
						configFour.NormalImage = OBTAFEN.Properties.Resources.ConfigBtn;
					}
					break;
				case 5:
					configFive.ToolTipText = ConfigName;
					configFive.BackgroundImage = _myCommon.LoadConfigIcon(ConfigIcon);
					configFive.HoverImage = OBTAFEN.Properties.Resources.ConfigBtning;
					if (iscurrentconfig)
					{
						configFive.NormalImage = OBTAFEN.Properties.Resources.ConfigBtning;
						imageButtonConfigEx = configFive;
					}
					else
					{
						configFive.NormalImage = OBTAFEN.Properties.Resources.ConfigBtn;
					}
					break;
				case 6:
					configSix.ToolTipText = ConfigName;
					configSix.BackgroundImage = _myCommon.LoadConfigIcon(ConfigIcon);
					configSix.HoverImage = OBTAFEN.Properties.Resources.ConfigBtning;
					if (iscurrentconfig)
					{
						configSix.NormalImage = OBTAFEN.Properties.Resources.ConfigBtning;
						imageButtonConfigEx = configSix;
					}
					else
					{
						configSix.NormalImage = OBTAFEN.Properties.Resources.ConfigBtn;
					}
					break;
				case 7:
					configSeven.ToolTipText = ConfigName;
					configSeven.BackgroundImage = _myCommon.LoadConfigIcon(ConfigIcon);
					configSeven.HoverImage = OBTAFEN.Properties.Resources.ConfigBtning;
					if (iscurrentconfig)
					{
						configSeven.NormalImage = OBTAFEN.Properties.Resources.ConfigBtning;
						imageButtonConfigEx = configSeven;
					}
					else
					{
						configSeven.NormalImage = OBTAFEN.Properties.Resources.ConfigBtn;
					}
					break;
			}
		}
		/// <summary>
		/// Any press on a loaded slot switches to that configuration, including a right-click. The
		/// panel is cleared before LoadCmd because LoadCmd appends buttons. This path calls
		/// setupFrm.Initdata without a null check, so the setup page must exist. The database file
		/// is not written here; SaveFile records the selection.
		/// </summary>
		private void configIcon_MouseDown(object sender, MouseEventArgs e)
		{
			imageButtonConfig = (ImageButton)sender;
			if (imageButtonConfig.NormalImage != null)//未加载配置的图标不响应
			{
				#region 修改切换按钮的属性 
				m_sSeltCogName = imageButtonConfig.ToolTipText;
				m_sSeltCogDir = FrmMain.FrmMy.m_sXmlFolderDir + "\\" + m_sSeltCogName + ".xml";
				m_nConfigIndex = Convert.ToInt32(imageButtonConfig.Tag);
				panelCommandName.Controls.Clear();
				imageButtonConfigEx.NormalImage = OBTAFEN.Properties.Resources.ConfigBtn;
				imageButtonConfig.NormalImage = OBTAFEN.Properties.Resources.ConfigBtning;

				LoadKeys(m_sSeltCogDir);
				LoadCmd(m_sSeltCogDir);
				LoadSetup(m_sSeltCogDir);
				FrmMain.FrmMy.setupFrm.Initdata(_conKeyVar);
				imageButtonConfigEx = imageButtonConfig;
				#endregion
				if (e.Button == MouseButtons.Right)
				{
					if (m_nConfigIndex > 0)
					{
						ConfigMenu.Show(imageButtonConfig, e.Location);
					}
				}
			}

		}
		/// <summary>
		/// The XML file and the database entry are both removed. If the deleted configuration was
		/// the current one in the database, the name from liCurrentLan[118] is recorded instead.
		/// LoadConfigMenu then rebuilds the slots and reloads whatever the database now names.
		/// </summary>
		private void ToolStripDelConfig_Click(object sender, EventArgs e)
		{
			string[] temData = new string[1];
			if (imageButtonConfig != null)
			{
				commandMsgBox = new ControlExs.QQMessageBox(FrmMain.FrmMy.liCurrentLan[129], "", QQMessageBoxIcon.Question, QQMessageBoxButtons.OKCancel);
				commandMsgBox.ShowDialog();
				if (commandMsgBox.DialogResult == DialogResult.OK)
				{
					panelCommandName.Controls.Clear();
					File.Delete(m_sSeltCogDir);
					_myXml.DeleteConfig(m_sDataBaseDir, m_sSeltCogName);
					string lastConfig = _myXml.ReadDataBase(m_sDataBaseDir); //当前配置名
					if (m_sSeltCogName == lastConfig)
					{
						m_sSeltCogName = FrmMain.FrmMy.liCurrentLan[118];
						temData[0] = m_sSeltCogName;
						_myXml.EditMenu(m_sDataBaseDir, temData, true, false);
					}
					LoadConfigMenu();
				}
			}
			else
			{
				commandMsgBox = new ControlExs.QQMessageBox(FrmMain.FrmMy.liCurrentLan[128], "", QQMessageBoxIcon.Warning, QQMessageBoxButtons.OK);
				commandMsgBox.ShowDialog();
			}
		}

		/// <summary>
		/// isCheck tells the editor whether this slot is the configuration recorded as current in
		/// the database. The icon value is taken from the slot's index in liConfigIcon.
		/// </summary>
		private void ToolStripEditConfig_Click(object sender, EventArgs e)
		{
			bool isCheck = false;
			_myXml.ReadDataBase(m_sDataBaseDir);
			string btnValue = _myXml.liConfigIcon[m_nConfigIndex];
			if (imageButtonConfig != null)
			{
				//当前配置名
				string lastName = _myXml.ReadDataBase(m_sDataBaseDir);
				if (m_sSeltCogName == lastName)
				{
					isCheck = true;
				}
				_myXml.ReadConfigDetail(m_sSeltCogDir);
				string txtName = _myXml.liConfigDetail[(int)ConfigInfo.configNickname];
				string txtProName = _myXml.liConfigDetail[(int)ConfigInfo.processName];
				string islock = _myXml.liConfigDetail[(int)ConfigInfo.locked];
				editconfigFrm = new EditConfigForm(m_nConfigIndex, m_bapp, m_sSeltCogName, txtName, txtProName, btnValue, islock, isCheck);
				editconfigFrm._mycommandFrm = this;
				editconfigFrm.ShowDialog();
			}
			else
			{
				commandMsgBox = new ControlExs.QQMessageBox(FrmMain.FrmMy.liCurrentLan[128], "", QQMessageBoxIcon.Warning, QQMessageBoxButtons.OK);
				commandMsgBox.ShowDialog();
			}
		}
		#endregion

		#region 保存按键设置

		/// <summary>
		/// The current name is written to the database first, then the key codes, then the setup
		/// values. For example, with KeyCommand fields a and b and commandData {2,4,5,6,7}, the
		/// code string is "a b 2 6 7 4 5", in the order middle, roll up, roll down, G1, G2. Only
		/// CmdSendSave also updates the baseline that CancelKeys returns to.
		/// </summary>
		public void SaveFile(CmdSaveType type)
		{
			string[] temData = new string[7];
			if (m_sSeltCogName == null && m_sSeltCogDir == null)//配置文件未加载
			{
				m_sSeltCogName = FrmMain.FrmMy.liCurrentLan[118];
				m_sSeltCogDir = FrmMain.FrmMy.m_sXmlFolderDir + "\\" + m_sSeltCogName + ".xml";
			}
			temData[0] = m_sSeltCogName;
			_myXml.EditMenu(m_sDataBaseDir, temData, true, false);

			string commandCode = _myCommon.KeyCommand[0] + " " + _myCommon.KeyCommand[1] + " " + commandData[(int)CommandKey.Middle].ToString() + " " + commandData[(int)CommandKey.RollUp].ToString() + " " + commandData[(int)CommandKey.RollDown].ToString() + " " + commandData[(int)CommandKey.G1].ToString() + " " + commandData[(int)CommandKey.G2].ToString();
			string[] elemName = new string[7];
			elemName[(int)KeyPosition.LeftKey] = btnLeft.Text;
			elemName[(int)KeyPosition.RightKey] = btnRight.Text;
			elemName[(int)KeyPosition.MiddleKey] = btnMiddle.Text;
			elemName[(int)KeyPosition.RollUp] = btnUpRoll.Text;
			elemName[(int)KeyPosition.RollDown] = btnDownRoll.Text;
			elemName[(int)KeyPosition.KeyG1] = btnG1.Text;
			elemName[(int)KeyPosition.KeyG2] = btnG2.Text;
			_myXml.EditKeys(m_sSeltCogDir, commandCode, elemName);

			string[] setUpData = new string[4];
			setUpData[(int)Pvar.Shift] = _conKeyVar[(int)KeyVar.Shift].ToString();
			// The wheel entry is written as "mode count", the same format LoadSetup splits on a
			// space.
			setUpData[(int)Pvar.Wheel] = FrmMain.FrmMy.wheelvalue.ToString() + " " + _conKeyVar[(int)KeyVar.Wheel];
			setUpData[(int)Pvar.Tracking] = _conKeyVar[(int)KeyVar.Tracking].ToString();
			setUpData[(int)Pvar.Dbclick] = _conKeyVar[(int)KeyVar.Dbclick].ToString();
			_myXml.EditSetup(m_sSeltCogDir, setUpData);

			if (CmdSaveType.CmdSendSave == type)
			{
				_myXml.liKeyResCode = commandCode;
				_myXml.liKeyResName.Clear();
				_myXml.liKeyResName.AddRange(elemName);
			}
		}
		/// <summary>
		/// This method copies the middle, G1 and G2 codes so that m_nKeyData reflects the state
		/// applied by ApplyOkPro.
		/// </summary>
		public void GetCurData()
		{
			m_nKeyData[0] = commandData[0];
			m_nKeyData[1] = commandData[1];
			m_nKeyData[2] = commandData[2];
		}

		/// <summary>
		/// Pressing on the background, on picBack or on panelHong drags the main window, not this
		/// control.
		/// </summary>
		private void CommandForm_MouseDown(object sender, MouseEventArgs e)
		{
			_myCommon.MoveForm(FrmMain.FrmMy.Handle);//移动窗体

		}
		#endregion

		#region 换肤功能
		/// <summary>
		/// Both the control background and picBack show the main form's current skin image, because
		/// picBack fills the control and covers the background.
		/// </summary>
		private void SetImage()
		{
			this.BackgroundImage = FrmMain.FrmMy.CurCommandtabBack;
			picBack.Image = FrmMain.FrmMy.CurCommandtabBack;
		}

		/// <summary>
		/// Key buttons get the bold style; every other control and menu item gets regular. Each
		/// control receives its own new Font instance.
		/// </summary>
		private void SetFont(float fontSize, string fontName)
		{
			this.Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
			btnAdd.Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
			btnPutin.Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
			btnPutout.Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
			btnPrint.Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
			btnAddCommand.Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
			btnDelAll.Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
			btnLeft.Font = new Font(fontName, fontSize, FontStyle.Bold, GraphicsUnit.Point, (byte)134);
			btnRight.Font = new Font(fontName, fontSize, FontStyle.Bold, GraphicsUnit.Point, (byte)134);
			btnMiddle.Font = new Font(fontName, fontSize, FontStyle.Bold, GraphicsUnit.Point, (byte)134);
			btnUpRoll.Font = new Font(fontName, fontSize, FontStyle.Bold, GraphicsUnit.Point, (byte)134);
			btnDownRoll.Font = new Font(fontName, fontSize, FontStyle.Bold, GraphicsUnit.Point, (byte)134);
			btnG1.Font = new Font(fontName, fontSize, FontStyle.Bold, GraphicsUnit.Point, (byte)134);
			btnG2.Font = new Font(fontName, fontSize, FontStyle.Bold, GraphicsUnit.Point, (byte)134);
			panelCommandName.Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
			configZero.Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
			configOne.Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
			configTwo.Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
			configThree.Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
			configFour.Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
			configFive.Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
			configSix.Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
			configSeven.Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
			CommandMenu.Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
			ConfigMenu.Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
			MainMenu.Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
			ToolStripDelConfig.Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
			ToolStripEditConfig.Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
			toolStripDelCommandToolStripMenuItem.Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
			toolStripEditCommandToolStripMenuItem.Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
			toolStripEditMainItem.Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
			toolStripRestoreItem.Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
		}
		#endregion

		#region 多语言
		/// <summary>
		/// Each text comes from a fixed index in liCurrentLan. The font and skin are applied at the
		/// end so that they cover the whole page.
		/// </summary>
		private void SetLanguage()
		{
			btnAdd.ToolTipText = FrmMain.FrmMy.liCurrentLan[13];
			btnPutin.ToolTipText = FrmMain.FrmMy.liCurrentLan[14];
			btnPutout.ToolTipText = FrmMain.FrmMy.liCurrentLan[15];
			btnPrint.ToolTipText = FrmMain.FrmMy.liCurrentLan[16];
			ToolStripDelConfig.Text = FrmMain.FrmMy.liCurrentLan[160];// "删除";
			ToolStripEditConfig.Text = FrmMain.FrmMy.liCurrentLan[161];// "编辑";
			btnAddCommand.ToolTipText = FrmMain.FrmMy.liCurrentLan[13];
			btnDelAll.ToolTipText = FrmMain.FrmMy.liCurrentLan[17];
			toolStripDelCommandToolStripMenuItem.Text = FrmMain.FrmMy.liCurrentLan[160];
			toolStripEditCommandToolStripMenuItem.Text = FrmMain.FrmMy.liCurrentLan[161];
			toolStripEditMainItem.Text = FrmMain.FrmMy.liCurrentLan[161];
			toolStripRestoreItem.Text = FrmMain.FrmMy.liCurrentLan[162];
			SetFont(FrmMain.FrmMy.FontSize, FrmMain.FrmMy.FontName);
			SetImage();

		}
		#endregion
	}
}
