namespace OBTAFEN
{
    partial class EditConfigForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditConfigForm));
            this.picIcon = new System.Windows.Forms.PictureBox();
            this.btnClose = new ControlExs.ImageButton();
            this.btnCancel = new ControlExs.ImageButton();
            this.btnSure = new ControlExs.ImageButton();
            this.labName = new CRD.WinUI.Misc.Label();
            this.labIcon = new CRD.WinUI.Misc.Label();
            this.chkLockConfig = new ControlExs.QQCheckBox();
            this.btnOpen = new ControlExs.ImageButton();
            this.textBoxConfigName = new ControlExs.TextEx();
            this.textBoxConfigDir = new ControlExs.TextEx();
            ((System.ComponentModel.ISupportInitialize)(this.picIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnClose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSure)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnOpen)).BeginInit();
            this.SuspendLayout();
            // 
            // picIcon
            // 
            this.picIcon.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.picIcon.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(62)))), ((int)(((byte)(62)))), ((int)(((byte)(62))))); //背景色较深
            this.picIcon.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picIcon.Image = global::OBTAFEN.Properties.Resources.CofigIconBack;
            this.picIcon.Location = new System.Drawing.Point(237, 65);
            this.picIcon.Name = "picIcon";
            this.picIcon.Size = new System.Drawing.Size(44, 42);
            this.picIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picIcon.TabIndex = 55;
            this.picIcon.TabStop = false;
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.Color.Transparent;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnClose.DownImage = global::OBTAFEN.Properties.Resources.ConfigFormClosed;
            this.btnClose.HoverImage = global::OBTAFEN.Properties.Resources.ConfigFormClosing;
            this.btnClose.IsSmall = false;
            this.btnClose.Location = new System.Drawing.Point(358, 28);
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
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnCancel.DownImage = global::OBTAFEN.Properties.Resources.CBtned;
            this.btnCancel.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnCancel.HoverImage = global::OBTAFEN.Properties.Resources.CBtning;
            this.btnCancel.IsSmall = false;
            this.btnCancel.Location = new System.Drawing.Point(288, 232);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.NormalImage = global::OBTAFEN.Properties.Resources.CBtn;
            this.btnCancel.Size = new System.Drawing.Size(83, 29);
            this.btnCancel.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.btnCancel.TabIndex = 53;
            this.btnCancel.TabStop = false;
            this.btnCancel.Tag = "8";
            this.btnCancel.ToolTipText = null;
            this.btnCancel.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnSure
            // 
            this.btnSure.BackColor = System.Drawing.Color.Transparent;
            this.btnSure.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnSure.DownImage = global::OBTAFEN.Properties.Resources.okBtned;
            this.btnSure.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnSure.HoverImage = global::OBTAFEN.Properties.Resources.okBtning;
            this.btnSure.IsSmall = false;
            this.btnSure.Location = new System.Drawing.Point(199, 232);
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
            // labName
            // 
            this.labName.BackColor = System.Drawing.Color.Transparent;
            this.labName.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labName.ForeColor = System.Drawing.Color.White;
            this.labName.Location = new System.Drawing.Point(25, 36);
            this.labName.Name = "labName";
            this.labName.Size = new System.Drawing.Size(292, 24);
            this.labName.TabIndex = 5;
            this.labName.Text = "请填写配置文件的名称";
            this.labName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labIcon
            // 
            this.labIcon.BackColor = System.Drawing.Color.Transparent;
            this.labIcon.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labIcon.ForeColor = System.Drawing.Color.White;
            this.labIcon.Location = new System.Drawing.Point(25, 99);
            this.labIcon.Name = "labIcon";
            this.labIcon.Size = new System.Drawing.Size(206, 24);
            this.labIcon.TabIndex = 6;
            this.labIcon.Text = "请选择应用程序路径";
            this.labIcon.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkLockConfig
            // 
            this.chkLockConfig.BackColor = System.Drawing.Color.Transparent;
            this.chkLockConfig.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.chkLockConfig.ForeColor = System.Drawing.Color.White;
            this.chkLockConfig.Location = new System.Drawing.Point(25, 156);
            this.chkLockConfig.Name = "chkLockConfig";
            this.chkLockConfig.Size = new System.Drawing.Size(343, 21);
            this.chkLockConfig.TabIndex = 2;
            this.chkLockConfig.Text = "应用期间锁定配置文件";
            this.chkLockConfig.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.chkLockConfig.UseVisualStyleBackColor = false;
            // 
            // btnOpen
            // 
            this.btnOpen.BackColor = System.Drawing.Color.Transparent;
            this.btnOpen.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnOpen.DownImage = global::OBTAFEN.Properties.Resources.ConfigFormBtned2;
            this.btnOpen.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnOpen.HoverImage = global::OBTAFEN.Properties.Resources.ConfigFormBtning2;
            this.btnOpen.IsSmall = false;
            this.btnOpen.Location = new System.Drawing.Point(237, 119);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.NormalImage = global::OBTAFEN.Properties.Resources.ConfigFormBtn2;
            this.btnOpen.Size = new System.Drawing.Size(45, 15);
            this.btnOpen.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.btnOpen.TabIndex = 43;
            this.btnOpen.TabStop = false;
            this.btnOpen.Text = "----";
            this.btnOpen.ToolTipText = "";
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // textBoxConfigName
            // 
            this.textBoxConfigName.BackColor = System.Drawing.Color.FromArgb(34, 34, 61);
            this.textBoxConfigName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxConfigName.ForeColor = System.Drawing.Color.White;
            this.textBoxConfigName.Location = new System.Drawing.Point(23, 63);
            this.textBoxConfigName.Name = "textBoxConfigName";
            this.textBoxConfigName.Size = new System.Drawing.Size(190, 21);
            this.textBoxConfigName.TabIndex = 59;
            // 
            // textBoxConfigDir
            // 
            this.textBoxConfigDir.BackColor = System.Drawing.Color.FromArgb(34, 34, 61);
            this.textBoxConfigDir.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxConfigDir.ForeColor = System.Drawing.Color.White;
            this.textBoxConfigDir.Location = new System.Drawing.Point(23, 127);
            this.textBoxConfigDir.Name = "textBoxConfigDir";
            this.textBoxConfigDir.Size = new System.Drawing.Size(190, 21);
            this.textBoxConfigDir.TabIndex = 60;
            // 
            // EditConfigForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(60, 60, 60); //背景色较深
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(390, 278);
            this.ControlBox = false;
            this.Controls.Add(this.textBoxConfigDir);
            this.Controls.Add(this.textBoxConfigName);
            this.Controls.Add(this.btnSure);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.picIcon);
            this.Controls.Add(this.labName);
            this.Controls.Add(this.labIcon);
            this.Controls.Add(this.chkLockConfig);
            this.Controls.Add(this.btnOpen);
            this.DoubleBuffered = true;
            this.ForeColor = System.Drawing.Color.White;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditConfigForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.EditConfigForm_Load);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.EditConfigForm_MouseDown);
            ((System.ComponentModel.ISupportInitialize)(this.picIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnClose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSure)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnOpen)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private CRD.WinUI.Misc.Label labIcon;
        private ControlExs.ImageButton btnOpen;
        private ControlExs.QQCheckBox chkLockConfig;
        private ControlExs.ImageButton btnSure;
        private ControlExs.ImageButton btnCancel;
        private System.Windows.Forms.PictureBox picIcon;
        private ControlExs.ImageButton btnClose;
        private CRD.WinUI.Misc.Label labName;
        private ControlExs.TextEx textBoxConfigName;
        private ControlExs.TextEx textBoxConfigDir;
    }
}
