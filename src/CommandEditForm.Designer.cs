namespace OBTAFEN
{
    partial class CommandEditForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommandEditForm));
            this.labMouse = new System.Windows.Forms.Label();
            this.labHotkey = new System.Windows.Forms.Label();
            this.labMedia = new System.Windows.Forms.Label();
            this.labExOrder = new System.Windows.Forms.Label();
            this.labHook = new System.Windows.Forms.Label();
            this.labText = new System.Windows.Forms.Label();
            this.labOpen = new System.Windows.Forms.Label();
            this.comboOpen = new KangCtrl.MyComboBox();
            this.comboText = new KangCtrl.MyComboBox();
            this.comboHook = new KangCtrl.MyComboBox();
            this.comboMedia = new KangCtrl.MyComboBox();
            this.comboExOrder = new KangCtrl.MyComboBox();
            this.comboHotkey = new KangCtrl.MyComboBox();
            this.comboMouse = new KangCtrl.MyComboBox();
            this.OpenBtn = new ControlExs.ControlExs.ImageButtonEx();
            this.TextBtn = new ControlExs.ControlExs.ImageButtonEx();
            this.HookBtn = new ControlExs.ControlExs.ImageButtonEx();
            this.btnSure = new ControlExs.ImageButton();
            this.btnClose = new ControlExs.ImageButton();
            this.btnCancel = new ControlExs.ImageButton();
            this.labEditName = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.OpenBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TextBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.HookBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSure)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnClose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancel)).BeginInit();
            this.SuspendLayout();
            // 
            // labMouse
            // 
            this.labMouse.BackColor = System.Drawing.Color.Transparent;
            this.labMouse.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labMouse.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(174)))), ((int)(((byte)(209)))), ((int)(((byte)(57)))));
            this.labMouse.Location = new System.Drawing.Point(30, 30);
            this.labMouse.Name = "labMouse";
            this.labMouse.Size = new System.Drawing.Size(202, 20);
            this.labMouse.TabIndex = 86;
            this.labMouse.Text = "鼠标功能";
            this.labMouse.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labMouse.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CommandEditForm_MouseDown);
            // 
            // labHotkey
            // 
            this.labHotkey.BackColor = System.Drawing.Color.Transparent;
            this.labHotkey.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labHotkey.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(174)))), ((int)(((byte)(209)))), ((int)(((byte)(57)))));
            this.labHotkey.Location = new System.Drawing.Point(30, 77);
            this.labHotkey.Name = "labHotkey";
            this.labHotkey.Size = new System.Drawing.Size(202, 20);
            this.labHotkey.TabIndex = 83;
            this.labHotkey.Text = "热键命令";
            this.labHotkey.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labHotkey.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CommandEditForm_MouseDown);
            // 
            // labMedia
            // 
            this.labMedia.BackColor = System.Drawing.Color.Transparent;
            this.labMedia.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labMedia.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(174)))), ((int)(((byte)(209)))), ((int)(((byte)(57)))));
            this.labMedia.Location = new System.Drawing.Point(30, 171);
            this.labMedia.Name = "labMedia";
            this.labMedia.Size = new System.Drawing.Size(202, 20);
            this.labMedia.TabIndex = 85;
            this.labMedia.Text = "媒体命令";
            this.labMedia.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labMedia.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CommandEditForm_MouseDown);
            // 
            // labExOrder
            // 
            this.labExOrder.BackColor = System.Drawing.Color.Transparent;
            this.labExOrder.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labExOrder.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(174)))), ((int)(((byte)(209)))), ((int)(((byte)(57)))));
            this.labExOrder.Location = new System.Drawing.Point(30, 124);
            this.labExOrder.Name = "labExOrder";
            this.labExOrder.Size = new System.Drawing.Size(202, 20);
            this.labExOrder.TabIndex = 84;
            this.labExOrder.Text = "附加命令";
            this.labExOrder.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labExOrder.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CommandEditForm_MouseDown);
            // 
            // labHook
            // 
            this.labHook.BackColor = System.Drawing.Color.Transparent;
            this.labHook.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labHook.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(174)))), ((int)(((byte)(209)))), ((int)(((byte)(57)))));
            this.labHook.Location = new System.Drawing.Point(30, 218);
            this.labHook.Name = "labHook";
            this.labHook.Size = new System.Drawing.Size(202, 20);
            this.labHook.TabIndex = 87;
            this.labHook.Text = "键盘宏";
            this.labHook.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labHook.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CommandEditForm_MouseDown);
            // 
            // labText
            // 
            this.labText.BackColor = System.Drawing.Color.Transparent;
            this.labText.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labText.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(174)))), ((int)(((byte)(209)))), ((int)(((byte)(57)))));
            this.labText.Location = new System.Drawing.Point(30, 265);
            this.labText.Name = "labText";
            this.labText.Size = new System.Drawing.Size(202, 20);
            this.labText.TabIndex = 89;
            this.labText.Text = "快捷文本";
            this.labText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labText.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CommandEditForm_MouseDown);
            // 
            // labOpen
            // 
            this.labOpen.BackColor = System.Drawing.Color.Transparent;
            this.labOpen.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labOpen.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(174)))), ((int)(((byte)(209)))), ((int)(((byte)(57)))));
            this.labOpen.Location = new System.Drawing.Point(30, 312);
            this.labOpen.Name = "labOpen";
            this.labOpen.Size = new System.Drawing.Size(202, 20);
            this.labOpen.TabIndex = 90;
            this.labOpen.Text = "快捷键";
            this.labOpen.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labOpen.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CommandEditForm_MouseDown);
            // 
            // comboOpen
            // 
            this.comboOpen.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(10)))), ((int)(((byte)(10)))));
            this.comboOpen.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboOpen.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboOpen.ForeColor = System.Drawing.Color.White;
            this.comboOpen.FormattingEnabled = true;
            this.comboOpen.Location = new System.Drawing.Point(32, 333);
            this.comboOpen.Name = "comboOpen";
            this.comboOpen.Size = new System.Drawing.Size(152, 22);
            this.comboOpen.TabIndex = 100;
            this.comboOpen.SelectedIndexChanged += new System.EventHandler(this.comboOpen_SelectedIndexChanged);
            // 
            // comboText
            // 
            this.comboText.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(10)))), ((int)(((byte)(10)))));
            this.comboText.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboText.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboText.ForeColor = System.Drawing.Color.White;
            this.comboText.FormattingEnabled = true;
            this.comboText.Location = new System.Drawing.Point(32, 286);
            this.comboText.Name = "comboText";
            this.comboText.Size = new System.Drawing.Size(152, 22);
            this.comboText.TabIndex = 99;
            this.comboText.SelectedIndexChanged += new System.EventHandler(this.comboText_SelectedIndexChanged);
            // 
            // comboHook
            // 
            this.comboHook.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(10)))), ((int)(((byte)(10)))));
            this.comboHook.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboHook.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboHook.ForeColor = System.Drawing.Color.White;
            this.comboHook.FormattingEnabled = true;
            this.comboHook.Location = new System.Drawing.Point(32, 239);
            this.comboHook.Name = "comboHook";
            this.comboHook.Size = new System.Drawing.Size(152, 22);
            this.comboHook.TabIndex = 98;
            this.comboHook.SelectedIndexChanged += new System.EventHandler(this.comboHook_SelectedIndexChanged);
            // 
            // comboMedia
            // 
            this.comboMedia.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(10)))), ((int)(((byte)(10)))));
            this.comboMedia.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboMedia.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboMedia.ForeColor = System.Drawing.Color.White;
            this.comboMedia.FormattingEnabled = true;
            this.comboMedia.Location = new System.Drawing.Point(32, 194);
            this.comboMedia.Name = "comboMedia";
            this.comboMedia.Size = new System.Drawing.Size(178, 22);
            this.comboMedia.TabIndex = 97;
            this.comboMedia.SelectedIndexChanged += new System.EventHandler(this.comboMedia_SelectedIndexChanged);
            // 
            // comboExOrder
            // 
            this.comboExOrder.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(10)))), ((int)(((byte)(10)))));
            this.comboExOrder.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboExOrder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboExOrder.ForeColor = System.Drawing.Color.White;
            this.comboExOrder.FormattingEnabled = true;
            this.comboExOrder.Location = new System.Drawing.Point(32, 147);
            this.comboExOrder.Name = "comboExOrder";
            this.comboExOrder.Size = new System.Drawing.Size(178, 22);
            this.comboExOrder.TabIndex = 96;
            this.comboExOrder.SelectedIndexChanged += new System.EventHandler(this.comboExOrder_SelectedIndexChanged);
            // 
            // comboHotkey
            // 
            this.comboHotkey.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(10)))), ((int)(((byte)(10)))));
            this.comboHotkey.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboHotkey.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboHotkey.ForeColor = System.Drawing.Color.White;
            this.comboHotkey.FormattingEnabled = true;
            this.comboHotkey.Location = new System.Drawing.Point(32, 100);
            this.comboHotkey.Name = "comboHotkey";
            this.comboHotkey.Size = new System.Drawing.Size(178, 22);
            this.comboHotkey.TabIndex = 95;
            this.comboHotkey.SelectedIndexChanged += new System.EventHandler(this.comboHotkey_SelectedIndexChanged);
            // 
            // comboMouse
            // 
            this.comboMouse.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(10)))), ((int)(((byte)(10)))));
            this.comboMouse.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboMouse.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboMouse.ForeColor = System.Drawing.Color.White;
            this.comboMouse.FormattingEnabled = true;
            this.comboMouse.Location = new System.Drawing.Point(32, 50);
            this.comboMouse.Name = "comboMouse";
            this.comboMouse.Size = new System.Drawing.Size(178, 22);
            this.comboMouse.TabIndex = 94;
            this.comboMouse.SelectedIndexChanged += new System.EventHandler(this.comboMouse_SelectedIndexChanged);
            // 
            // OpenBtn
            // 
            this.OpenBtn.BackColor = System.Drawing.Color.Transparent;
            this.OpenBtn.DialogResult = System.Windows.Forms.DialogResult.None;
            this.OpenBtn.DownImage = null;
            this.OpenBtn.HoverImage = null;
            this.OpenBtn.IsSmall = false;
            this.OpenBtn.Location = new System.Drawing.Point(190, 334);
            this.OpenBtn.Name = "OpenBtn";
            this.OpenBtn.NormalImage = null;
            this.OpenBtn.Size = new System.Drawing.Size(20, 20);
            this.OpenBtn.TabIndex = 93;
            this.OpenBtn.TabStop = false;
            this.OpenBtn.Tag = "2";
            this.OpenBtn.ToolTipText = null;
            this.OpenBtn.Click += new System.EventHandler(this.MoreBtn_Click);
            // 
            // TextBtn
            // 
            this.TextBtn.BackColor = System.Drawing.Color.Transparent;
            this.TextBtn.DialogResult = System.Windows.Forms.DialogResult.None;
            this.TextBtn.DownImage = null;
            this.TextBtn.HoverImage = null;
            this.TextBtn.IsSmall = false;
            this.TextBtn.Location = new System.Drawing.Point(190, 287);
            this.TextBtn.Name = "TextBtn";
            this.TextBtn.NormalImage = null;
            this.TextBtn.Size = new System.Drawing.Size(20, 20);
            this.TextBtn.TabIndex = 92;
            this.TextBtn.TabStop = false;
            this.TextBtn.Tag = "1";
            this.TextBtn.ToolTipText = null;
            this.TextBtn.Click += new System.EventHandler(this.MoreBtn_Click);
            // 
            // HookBtn
            // 
            this.HookBtn.BackColor = System.Drawing.Color.Transparent;
            this.HookBtn.DialogResult = System.Windows.Forms.DialogResult.None;
            this.HookBtn.DownImage = null;
            this.HookBtn.HoverImage = null;
            this.HookBtn.IsSmall = false;
            this.HookBtn.Location = new System.Drawing.Point(190, 240);
            this.HookBtn.Name = "HookBtn";
            this.HookBtn.NormalImage = null;
            this.HookBtn.Size = new System.Drawing.Size(20, 20);
            this.HookBtn.TabIndex = 91;
            this.HookBtn.TabStop = false;
            this.HookBtn.Tag = "0";
            this.HookBtn.ToolTipText = null;
            this.HookBtn.Click += new System.EventHandler(this.MoreBtn_Click);
            // 
            // btnSure
            // 
            this.btnSure.BackColor = System.Drawing.Color.Transparent;
            this.btnSure.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnSure.DownImage = global::OBTAFEN.Properties.Resources.okBtned;
            this.btnSure.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnSure.HoverImage = global::OBTAFEN.Properties.Resources.okBtning;
            this.btnSure.IsSmall = false;
            this.btnSure.Location = new System.Drawing.Point(68, 363);
            this.btnSure.Name = "btnSure";
            this.btnSure.NormalImage = global::OBTAFEN.Properties.Resources.okBtn;
            this.btnSure.Size = new System.Drawing.Size(83, 29);
            this.btnSure.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.btnSure.TabIndex = 76;
            this.btnSure.TabStop = false;
            this.btnSure.ToolTipText = null;
            this.btnSure.Click += new System.EventHandler(this.btnSure_Click);
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.Color.Transparent;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnClose.DownImage = global::OBTAFEN.Properties.Resources.ConfigFormClosed;
            this.btnClose.HoverImage = global::OBTAFEN.Properties.Resources.ConfigFormClosing;
            this.btnClose.IsSmall = false;
            this.btnClose.Location = new System.Drawing.Point(221, 17);
            this.btnClose.Name = "btnClose";
            this.btnClose.NormalImage = global::OBTAFEN.Properties.Resources.ConfigFormClose;
            this.btnClose.Size = new System.Drawing.Size(10, 8);
            this.btnClose.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.btnClose.TabIndex = 78;
            this.btnClose.TabStop = false;
            this.btnClose.ToolTipText = null;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnCancel.DownImage = global::OBTAFEN.Properties.Resources.CBtned;
            this.btnCancel.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnCancel.HoverImage = global::OBTAFEN.Properties.Resources.CBtning;
            this.btnCancel.IsSmall = false;
            this.btnCancel.Location = new System.Drawing.Point(158, 363);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.NormalImage = global::OBTAFEN.Properties.Resources.CBtn;
            this.btnCancel.Size = new System.Drawing.Size(83, 29);
            this.btnCancel.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.btnCancel.TabIndex = 77;
            this.btnCancel.TabStop = false;
            this.btnCancel.ToolTipText = null;
            this.btnCancel.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // labEditName
            // 
            this.labEditName.BackColor = System.Drawing.Color.Transparent;
            this.labEditName.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labEditName.ForeColor = System.Drawing.Color.White;
            this.labEditName.Location = new System.Drawing.Point(20, 4);
            this.labEditName.Name = "labEditName";
            this.labEditName.Size = new System.Drawing.Size(162, 20);
            this.labEditName.TabIndex = 101;
            this.labEditName.Text = "User-Defined Commands";
            this.labEditName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // CommandEditForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.BackgroundImage = global::OBTAFEN.Properties.Resources.CommandEditForm;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(257, 409);
            this.ControlBox = false;
            this.Controls.Add(this.labEditName);
            this.Controls.Add(this.comboOpen);
            this.Controls.Add(this.comboText);
            this.Controls.Add(this.comboHook);
            this.Controls.Add(this.comboMedia);
            this.Controls.Add(this.comboExOrder);
            this.Controls.Add(this.comboHotkey);
            this.Controls.Add(this.comboMouse);
            this.Controls.Add(this.OpenBtn);
            this.Controls.Add(this.TextBtn);
            this.Controls.Add(this.HookBtn);
            this.Controls.Add(this.btnSure);
            this.Controls.Add(this.labOpen);
            this.Controls.Add(this.labText);
            this.Controls.Add(this.labHook);
            this.Controls.Add(this.labMouse);
            this.Controls.Add(this.labHotkey);
            this.Controls.Add(this.labMedia);
            this.Controls.Add(this.labExOrder);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnCancel);
            this.DoubleBuffered = true;
            this.ForeColor = System.Drawing.Color.White;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CommandEditForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.CommandEditForm_Load);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CommandEditForm_MouseDown);
            ((System.ComponentModel.ISupportInitialize)(this.OpenBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TextBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.HookBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSure)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnClose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancel)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ControlExs.ImageButton btnClose;
        private ControlExs.ImageButton btnCancel;
        private ControlExs.ImageButton btnSure;
        private System.Windows.Forms.Label labMouse;
        private System.Windows.Forms.Label labHotkey;
        private System.Windows.Forms.Label labMedia;
        private System.Windows.Forms.Label labExOrder;
        private System.Windows.Forms.Label labHook;
        private System.Windows.Forms.Label labText;
        private System.Windows.Forms.Label labOpen;
        private ControlExs.ControlExs.ImageButtonEx HookBtn;
        private ControlExs.ControlExs.ImageButtonEx TextBtn;
        private ControlExs.ControlExs.ImageButtonEx OpenBtn;
        private KangCtrl.MyComboBox comboMouse;
        private KangCtrl.MyComboBox comboHotkey;
        private KangCtrl.MyComboBox comboExOrder;
        private KangCtrl.MyComboBox comboMedia;
        private KangCtrl.MyComboBox comboHook;
        private KangCtrl.MyComboBox comboText;
        private KangCtrl.MyComboBox comboOpen;
        private System.Windows.Forms.Label labEditName;
    }
}
