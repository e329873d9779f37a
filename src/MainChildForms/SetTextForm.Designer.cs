using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;
using System.Media;
using KangCtrl;

using ControlExs;
using OBTAFEN;

namespace OBTAFEN.MainChildForms
{
    partial class SetTextForm
    {
        private QQRadioButton rbtnEdit;
        private QQRadioButton rbtnNew;
        private ImageButton btnDelete;
        private ImageButton btnCancel;
        private ImageButton btnSure;
        private ImageButton btnClose;
        /// <summary>
        /// Item order follows the stored snippet order; index plus 200 is the snippet's command
        /// code.
        /// </summary>
        private MyComboBox comboText;
        private Label labAttention;
        private ImageButton btnClear;
        private TextEx TextName;
        private TextEx TextCommand;
        public QQMessageBox settextMsgBox;
        private CommandForm commandFrm;
        private CommandEditForm commandEditFrm;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetTextForm));
            this.btnClose = new ControlExs.ImageButton();
            this.btnDelete = new ControlExs.ImageButton();
            this.btnCancel = new ControlExs.ImageButton();
            this.btnSure = new ControlExs.ImageButton();
            this.rbtnEdit = new ControlExs.QQRadioButton();
            this.rbtnNew = new ControlExs.QQRadioButton();
            this.comboText = new KangCtrl.MyComboBox();
            this.labAttention = new System.Windows.Forms.Label();
            this.btnClear = new ControlExs.ImageButton();
            this.TextName = new ControlExs.TextEx();
            this.TextCommand = new ControlExs.TextEx();
            ((System.ComponentModel.ISupportInitialize)(this.btnClose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnDelete)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSure)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnClear)).BeginInit();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.Color.Transparent;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnClose.DownImage = global::OBTAFEN.Properties.Resources.ConfigFormClosed;
            this.btnClose.HoverImage = global::OBTAFEN.Properties.Resources.ConfigFormClosing;
            this.btnClose.IsSmall = false;
            this.btnClose.Location = new System.Drawing.Point(357, 23);
            this.btnClose.Name = "btnClose";
            this.btnClose.NormalImage = global::OBTAFEN.Properties.Resources.ConfigFormClose;
            this.btnClose.Size = new System.Drawing.Size(10, 8);
            this.btnClose.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.btnClose.TabIndex = 75;
            this.btnClose.TabStop = false;
            this.btnClose.ToolTipText = null;
            
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.BackColor = System.Drawing.Color.Transparent;
            this.btnDelete.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnDelete.DownImage = global::OBTAFEN.Properties.Resources.DefaultBtnend;
            this.btnDelete.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDelete.HoverImage = global::OBTAFEN.Properties.Resources.DefaultBtning;
            this.btnDelete.IsSmall = false;
            this.btnDelete.Location = new System.Drawing.Point(199, 59);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.NormalImage = global::OBTAFEN.Properties.Resources.DefaultBtn;
            this.btnDelete.Size = new System.Drawing.Size(60, 20);
            this.btnDelete.TabIndex = 71;
            this.btnDelete.TabStop = false;
            this.btnDelete.Text = "删除";
            this.btnDelete.ToolTipText = null;
            this.btnDelete.Visible = false;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnCancel.DownImage = global::OBTAFEN.Properties.Resources.CBtned;
            this.btnCancel.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.HoverImage = global::OBTAFEN.Properties.Resources.CBtning;
            this.btnCancel.IsSmall = false;
            this.btnCancel.Location = new System.Drawing.Point(291, 232);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.NormalImage = global::OBTAFEN.Properties.Resources.CBtn;
            this.btnCancel.Size = new System.Drawing.Size(83, 29);
            this.btnCancel.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.btnCancel.TabIndex = 70;
            this.btnCancel.TabStop = false;
            this.btnCancel.ToolTipText = null;
            this.btnCancel.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnSure
            // 
            this.btnSure.BackColor = System.Drawing.Color.Transparent;
            this.btnSure.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnSure.DownImage = global::OBTAFEN.Properties.Resources.okBtned;
            this.btnSure.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSure.HoverImage = global::OBTAFEN.Properties.Resources.okBtning;
            this.btnSure.IsSmall = false;
            this.btnSure.Location = new System.Drawing.Point(201, 232);
            this.btnSure.Name = "btnSure";
            this.btnSure.NormalImage = global::OBTAFEN.Properties.Resources.okBtn;
            this.btnSure.Size = new System.Drawing.Size(83, 29);
            this.btnSure.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.btnSure.TabIndex = 69;
            this.btnSure.TabStop = false;
            this.btnSure.ToolTipText = null;
            this.btnSure.Click += new System.EventHandler(this.btnSure_Click);
            // 
            // rbtnEdit
            // 
            this.rbtnEdit.BackColor = System.Drawing.Color.Transparent;
            this.rbtnEdit.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbtnEdit.ForeColor = System.Drawing.Color.White;
            this.rbtnEdit.Location = new System.Drawing.Point(173, 28);
            this.rbtnEdit.Name = "rbtnEdit";
            this.rbtnEdit.Size = new System.Drawing.Size(97, 24);
            this.rbtnEdit.TabIndex = 4;
            this.rbtnEdit.TabStop = true;
            this.rbtnEdit.Text = "编辑";
            this.rbtnEdit.UseVisualStyleBackColor = false;
            // 
            // rbtnNew
            // 
            this.rbtnNew.BackColor = System.Drawing.Color.Transparent;
            this.rbtnNew.Checked = true;
            this.rbtnNew.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbtnNew.ForeColor = System.Drawing.Color.White;
            this.rbtnNew.Location = new System.Drawing.Point(33, 28);
            this.rbtnNew.Name = "rbtnNew";
            this.rbtnNew.Size = new System.Drawing.Size(113, 24);
            this.rbtnNew.TabIndex = 3;
            this.rbtnNew.TabStop = true;
            this.rbtnNew.Text = "创建";
            this.rbtnNew.UseVisualStyleBackColor = false;
            this.rbtnNew.CheckedChanged += new System.EventHandler(this.rbtnNew_CheckedChanged);
            // 
            // comboText
            // 
            this.comboText.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(61)))));
            this.comboText.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboText.DropDownHeight = 180;
            this.comboText.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboText.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboText.ForeColor = System.Drawing.Color.White;
            this.comboText.FormattingEnabled = true;
            this.comboText.IntegralHeight = false;
            this.comboText.Location = new System.Drawing.Point(21, 59);
            this.comboText.MaxDropDownItems = 10;
            this.comboText.Name = "comboText";
            this.comboText.Size = new System.Drawing.Size(160, 22);
            this.comboText.TabIndex = 0;
            this.comboText.Visible = false;
            this.comboText.SelectedIndexChanged += new System.EventHandler(this.comboText_SelectedIndexChanged);
            // 
            // labAttention
            // 
            this.labAttention.BackColor = System.Drawing.Color.Transparent;
            this.labAttention.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labAttention.ForeColor = System.Drawing.Color.White;
            this.labAttention.Location = new System.Drawing.Point(25, 206);
            this.labAttention.Name = "labAttention";
            this.labAttention.Size = new System.Drawing.Size(260, 24);
            this.labAttention.TabIndex = 80;
            this.labAttention.Text = "(还可输入500个字符)";
            this.labAttention.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnClear
            // 
            this.btnClear.BackColor = System.Drawing.Color.Transparent;
            this.btnClear.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnClear.DownImage = global::OBTAFEN.Properties.Resources.DefaultBtnend;
            this.btnClear.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClear.HoverImage = global::OBTAFEN.Properties.Resources.DefaultBtning;
            this.btnClear.IsSmall = false;
            this.btnClear.Location = new System.Drawing.Point(258, 109);
            this.btnClear.Name = "btnClear";
            this.btnClear.NormalImage = global::OBTAFEN.Properties.Resources.DefaultBtn;
            this.btnClear.Size = new System.Drawing.Size(60, 20);
            this.btnClear.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.btnClear.TabIndex = 81;
            this.btnClear.TabStop = false;
            this.btnClear.Text = "停止";
            this.btnClear.ToolTipText = null;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // TextName
            // 
            this.TextName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(61)))));
            this.TextName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextName.ForeColor = System.Drawing.Color.White;
            this.TextName.Location = new System.Drawing.Point(22, 59);
            this.TextName.Name = "TextName";
            this.TextName.Size = new System.Drawing.Size(135, 21);
            this.TextName.TabIndex = 82;
            // 
            // TextCommand
            // 
            this.TextCommand.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(61)))));
            this.TextCommand.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextCommand.ForeColor = System.Drawing.Color.White;
            this.TextCommand.Location = new System.Drawing.Point(21, 96);
            this.TextCommand.MaxLength = 500;
            this.TextCommand.Multiline = true;
            this.TextCommand.Name = "TextCommand";
            this.TextCommand.Size = new System.Drawing.Size(215, 112);
            this.TextCommand.TabIndex = 83;
            this.TextCommand.TextChanged += new System.EventHandler(this.TextCommand_TextChanged);
            // 
            // SetTextForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(60)))));
            this.BackgroundImage = global::OBTAFEN.Properties.Resources.HookForm;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(392, 275);
            this.ControlBox = false;
            this.Controls.Add(this.TextCommand);
            this.Controls.Add(this.TextName);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.labAttention);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSure);
            this.Controls.Add(this.rbtnEdit);
            this.Controls.Add(this.rbtnNew);
            this.Controls.Add(this.comboText);
            this.DoubleBuffered = true;
            this.ForeColor = System.Drawing.Color.White;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SetTextForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.SetTextForm_Load);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SetTextForm_MouseDown);
            ((System.ComponentModel.ISupportInitialize)(this.btnClose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnDelete)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSure)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnClear)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        /// <summary>
        /// Must be set before the form is shown. Load reads the selected configuration path from
        /// it, and delete and save use it to renumber command data and reload keys, so a null value
        /// throws.
        /// </summary>
        public CommandForm _mycommandFrm
        {
            get { return commandFrm; }
            set{ commandFrm=value; }
        }
            
        /// <summary>
        /// Must be set before use. It is told the chosen snippet index on save, or -1 when no
        /// snippets remain.
        /// </summary>
        public CommandEditForm _mycommandeditFrm
        {
            get { return commandEditFrm; }
            set { commandEditFrm = value; }
        }  
    }
}
