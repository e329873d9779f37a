/*
 * Provides the driver update and help tab of the main window as a user control. On load, it reads
 * images, localized strings and the font name from the shared FrmMain.FrmMy instance, so that
 * instance must exist before this control loads. ServiceForm_Load first prepares the two image
 * buttons from the current images. It then calls SetLanguage, which fills the label texts, applies
 * fonts through SetFont and swaps in the current images through SetImage. The button and link
 * handlers open pages or a mail link, and a mouse press on the background is handed to the main
 * window.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using CRD.WinUI;

namespace OBTAFEN
{
    public class ServiceForm : System.Windows.Forms.UserControl
    {
        public HelpForm helpFrm;
        private System.Windows.Forms.Label labUpdata ;
        private ControlExs.ImageButton btnUpdate;
        private System.Windows.Forms.Label labDetail;
        private System.Windows.Forms.Label labVer;
        private System.Windows.Forms.Label labHelp;
        private ControlExs.ImageButton btnHelp;
        private System.Windows.Forms.Label labHelpDetail;
        private System.Windows.Forms.LinkLabel linkEmail;
        private CRD.WinUI.Misc.Label labUpdated;
        private CRD.WinUI.Misc.Label Help;
        private System.Windows.Forms.LinkLabel linkName;
        /// <summary>
        /// One Common helper per control, shared by the button, link and mouse-down handlers.
        /// </summary>
        private Common _myCommon = new Common();
        private System.ComponentModel.IContainer components = null;

        public ServiceForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Runs after InitializeComponent, so the painting styles apply to the fully built
            // control.
            SetFrmStyle();
        }

        ~ServiceForm()
        {
        }

        private void SetFrmStyle()
        {
            // AllPaintingInWmPaint only takes effect together with UserPaint, and ResizeRedraw
            // repaints the whole surface on any size change.
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // The extended style is added only at run time, so the designer gets the base
                // parameters unchanged.
                if(!DesignMode)
                {
                   //重绘时减少闪烁
                   cp.ExStyle |= 0x02000000;
                }
                return cp;
            }
        }

        private void ServiceForm_Load(object sender, System.EventArgs e)
        {
            MainBitmapRegion();
            SetLanguage();
            btnUpdate.Focus();
        }

        private void MainBitmapRegion()
        {
            // Each call gets a new Bitmap built from the same image that SetImage later assigns as
            // the button's NormalImage, so CreateControlRegion works from the current
            // FrmMain.FrmMy picture rather than the designer resource.
            BitmapRegion.CreateControlRegion(btnUpdate, new Bitmap(FrmMain.FrmMy.CurUpdataBtn));
            BitmapRegion.CreateControlRegion(btnHelp, new Bitmap(FrmMain.FrmMy.CurDetailBtn));
        }

        private void btnHelp_Click(object sender, System.EventArgs e)
        {
            // Pages open through the shared Common helper, while the mail link below uses
            // Process.Start directly.
            _myCommon.OpenIE("http://www.vendor.example/support/dm/driver/GKM602R#display");
        }

        private void btnUpdate_Click(object sender, System.EventArgs e)
        {
             _myCommon.OpenIE("http://www.vendor.example/support/dm/driver/GKM602R#display");
        }
        private void linkEmail_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            // The mailto: scheme hands the address to the system's registered mail handler.
            System.Diagnostics.Process.Start("mailto:support@vendor.example");
        }

        private void linkName_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            _myCommon.OpenIE("http://help.vendor.example");
        }

        private void ServiceForm_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Passes the main window's handle, not this control's, so a press on the tab
            // background acts on the whole main window.
            _myCommon.MoveForm(FrmMain.FrmMy.Handle);
        }

        private void SetImage()
        {
            // Replaces the designer resource images with the set currently held by FrmMain.FrmMy:
            // the background, plus the normal, hover and pressed states of both buttons.
            this.BackgroundImage = FrmMain.FrmMy.CurHelptabBack;
            btnUpdate.NormalImage = FrmMain.FrmMy.CurUpdataBtn;
            btnUpdate.HoverImage = FrmMain.FrmMy.CurUpdataBtning;
            btnUpdate.DownImage = FrmMain.FrmMy.CurUpdataBtned;
            btnHelp.NormalImage = FrmMain.FrmMy.CurDetailBtn;
            btnHelp.HoverImage = FrmMain.FrmMy.CurDetailBtning;
            btnHelp.DownImage = FrmMain.FrmMy.CurDetailBtned;
        }

        public void SetFont(float fontSize,string fontName)
        {
            // The control itself gets a regular style at fontSize. The two heading labels are
            // fixed at 12pt bold whatever fontSize is, and every other label and link is bold at
            // fontSize. For example, SetLanguage passes 10.0F, giving 10pt bold labels under 12pt
            // bold headings.
            this.Font = new System.Drawing.Font(fontName, fontSize, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,((System.Byte)(134)));
            labUpdated.Font = new System.Drawing.Font(fontName,12F,FontStyle.Bold);
            Help.Font = new System.Drawing.Font(fontName,12F,FontStyle.Bold);
            labUpdata.Font = new System.Drawing.Font(fontName, fontSize, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
            labDetail.Font = new System.Drawing.Font(fontName, fontSize, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
            labVer.Font = new System.Drawing.Font(fontName, fontSize, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
            labHelp.Font = new System.Drawing.Font(fontName, fontSize, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
            labHelpDetail.Font = new System.Drawing.Font(fontName, fontSize, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
            linkEmail.Font = new System.Drawing.Font(fontName, fontSize, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
            linkName.Font = new System.Drawing.Font(fontName, fontSize, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
            // Hover-underline is set again here, matching the designer setting, after the fonts
            // are replaced.
            linkEmail.LinkBehavior = LinkBehavior.HoverUnderline;
            linkName.LinkBehavior = LinkBehavior.HoverUnderline;
        }

        private void SetLanguage()
        {
            // Texts come by fixed index from FrmMain.FrmMy.liCurrentLan, which must hold entries
            // at 30, 32, 33, 35 and 37. The headings labUpdated and Help and both links keep their
            // designer text.
            labUpdata.Text = FrmMain.FrmMy.liCurrentLan[30];
            labDetail.Text = FrmMain.FrmMy.liCurrentLan[32];
            labVer.Text = FrmMain.FrmMy.liCurrentLan[33];
            labHelp.Text = FrmMain.FrmMy.liCurrentLan[35];
            labHelpDetail.Text = FrmMain.FrmMy.liCurrentLan[37];
            // Fonts and images are applied after the text, all from the same shared FrmMain.FrmMy
            // state.
            this.SetFont(10.0F,FrmMain.FrmMy.FontName);
            SetImage();
        }

        protected override void Dispose( bool disposing )
		{
			// Components are released only on an explicit Dispose call, not during finalization.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labUpdata = new System.Windows.Forms.Label();
            this.labDetail = new System.Windows.Forms.Label();
            this.labVer = new System.Windows.Forms.Label();
            this.labHelp = new System.Windows.Forms.Label();
            this.labHelpDetail = new System.Windows.Forms.Label();
            this.btnHelp = new ControlExs.ImageButton();
            this.btnUpdate = new ControlExs.ImageButton();
            this.linkEmail = new System.Windows.Forms.LinkLabel();
            this.labUpdated = new CRD.WinUI.Misc.Label();
            this.Help = new CRD.WinUI.Misc.Label();
            this.linkName = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.btnHelp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnUpdate)).BeginInit();
            this.SuspendLayout();
            // 
            // labUpdata
            // 
            this.labUpdata.BackColor = System.Drawing.Color.Transparent;
            this.labUpdata.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labUpdata.ForeColor = System.Drawing.Color.White;
            this.labUpdata.Location = new System.Drawing.Point(35, 55);
            this.labUpdata.Name = "labUpdata";
            this.labUpdata.Size = new System.Drawing.Size(330, 24);
            this.labUpdata.TabIndex = 1;
            this.labUpdata.Text = "可单击此处下载最新驱动程序:";
            this.labUpdata.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labDetail
            // 
            this.labDetail.BackColor = System.Drawing.Color.Transparent;
            this.labDetail.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labDetail.ForeColor = System.Drawing.Color.White;
            this.labDetail.Location = new System.Drawing.Point(35, 160);
            this.labDetail.Name = "labDetail";
            this.labDetail.Size = new System.Drawing.Size(330, 24);
            this.labDetail.TabIndex = 3;
            this.labDetail.Text = "驱动程序信息:";
            // 
            // labVer
            // 
            this.labVer.BackColor = System.Drawing.Color.Transparent;
            this.labVer.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labVer.ForeColor = System.Drawing.Color.White;
            this.labVer.Location = new System.Drawing.Point(52, 187);
            this.labVer.Name = "labVer";
            this.labVer.Size = new System.Drawing.Size(313, 24);
            this.labVer.TabIndex = 4;
            this.labVer.Text = "当前驱动程序版本:V1.0";
            this.labVer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labHelp
            // 
            this.labHelp.BackColor = System.Drawing.Color.Transparent;
            this.labHelp.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labHelp.ForeColor = System.Drawing.Color.White;
            this.labHelp.Location = new System.Drawing.Point(415, 55);
            this.labHelp.Name = "labHelp";
            this.labHelp.Size = new System.Drawing.Size(330, 24);
            this.labHelp.TabIndex = 6;
            this.labHelp.Text = "可单击此处查阅驱动使用说明:";
            this.labHelp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labHelpDetail
            // 
            this.labHelpDetail.BackColor = System.Drawing.Color.Transparent;
            this.labHelpDetail.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labHelpDetail.Location = new System.Drawing.Point(415, 145);
            this.labHelpDetail.Name = "labHelpDetail";
            this.labHelpDetail.Size = new System.Drawing.Size(330, 79);
            this.labHelpDetail.TabIndex = 8;
            this.labHelpDetail.Text = "如果您对我们的产品有任何技术疑问或建议,可以通过电子邮件与我们联系，我们会尽快给您满意的答复！";
            // 
            // btnHelp
            // 
            this.btnHelp.BackColor = System.Drawing.Color.Transparent;
            this.btnHelp.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnHelp.DownImage = global::OBTAFEN.Properties.Resources.DetailBtned;
            this.btnHelp.HoverImage = global::OBTAFEN.Properties.Resources.DetailBtning;
            this.btnHelp.IsSmall = false;
            this.btnHelp.Location = new System.Drawing.Point(418, 85);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.NormalImage = global::OBTAFEN.Properties.Resources.DetailBtn;
            this.btnHelp.Size = new System.Drawing.Size(246, 54);
            this.btnHelp.TabIndex = 7;
            this.btnHelp.TabStop = false;
            this.btnHelp.ToolTipText = null;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // btnUpdate
            // 
            this.btnUpdate.BackColor = System.Drawing.Color.Transparent;
            this.btnUpdate.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnUpdate.DownImage = global::OBTAFEN.Properties.Resources.UpdataBtned;
            this.btnUpdate.HoverImage = global::OBTAFEN.Properties.Resources.UpdataBtning;
            this.btnUpdate.IsSmall = false;
            this.btnUpdate.Location = new System.Drawing.Point(37, 85);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.NormalImage =global::OBTAFEN.Properties.Resources.UpdataBtn;
            this.btnUpdate.Size = new System.Drawing.Size(246, 54);
            this.btnUpdate.TabIndex = 2;
            this.btnUpdate.TabStop = false;
            this.btnUpdate.ToolTipText = null;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // linkEmail
            // 
            this.linkEmail.ActiveLinkColor = System.Drawing.Color.SkyBlue;
            this.linkEmail.BackColor = System.Drawing.Color.Transparent;
            this.linkEmail.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.linkEmail.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkEmail.LinkColor = System.Drawing.Color.White;
            this.linkEmail.Location = new System.Drawing.Point(415, 229);
            this.linkEmail.Name = "linkEmail";
            this.linkEmail.Size = new System.Drawing.Size(310, 24);
            this.linkEmail.TabIndex = 9;
            this.linkEmail.TabStop = true;
            this.linkEmail.Text = "Support@vendor.example";
            this.linkEmail.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.linkEmail.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkEmail_LinkClicked);
            // 
            // labUpdated
            // 
            this.labUpdated.AutoSize = true;
            this.labUpdated.BackColor = System.Drawing.Color.Transparent;
            this.labUpdated.Location = new System.Drawing.Point(35, 36);
            this.labUpdated.Name = "labUpdated";
            this.labUpdated.Size = new System.Drawing.Size(83, 12);
            this.labUpdated.TabIndex = 10;
            this.labUpdated.Text = "Driver Update";
            // 
            // Help
            // 
            this.Help.AutoSize = true;
            this.Help.BackColor = System.Drawing.Color.Transparent;
            this.Help.Location = new System.Drawing.Point(415, 36);
            this.Help.Name = "Help";
            this.Help.Size = new System.Drawing.Size(101, 12);
            this.Help.TabIndex = 11;
            this.Help.Text = "Help and Support";
            // 
            // linkName
            // 
            this.linkName.ActiveLinkColor = System.Drawing.Color.SkyBlue;
            this.linkName.BackColor = System.Drawing.Color.Transparent;
            this.linkName.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.linkName.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkName.LinkColor = System.Drawing.Color.White;
            this.linkName.Location = new System.Drawing.Point(415, 210);
            this.linkName.Name = "linkName";
            this.linkName.Size = new System.Drawing.Size(310, 24);
            this.linkName.TabIndex = 12;
            this.linkName.TabStop = true;
            this.linkName.Text = "help.vendor.example";
            this.linkName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.linkName.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkName_LinkClicked);
            // 
            // ServiceForm
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.BackgroundImage =global::OBTAFEN.Properties.Resources.HelptabBack;
            this.BackgroundImageLayout = ImageLayout.None;
            this.Controls.Add(this.linkName);
            this.Controls.Add(this.Help);
            this.Controls.Add(this.labUpdated);
            this.Controls.Add(this.linkEmail);
            this.Controls.Add(this.labHelpDetail);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.labHelp);
            this.Controls.Add(this.labVer);
            this.Controls.Add(this.labDetail);
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.labUpdata);
            this.DoubleBuffered = true;
            this.ForeColor = System.Drawing.Color.White;
            this.Name = "ServiceForm";
            this.Size = new System.Drawing.Size(765, 516);
            this.Load += new System.EventHandler(this.ServiceForm_Load);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ServiceForm_MouseDown);
            ((System.ComponentModel.ISupportInitialize)(this.btnHelp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnUpdate)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
