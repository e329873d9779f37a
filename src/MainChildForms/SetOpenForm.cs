/*
 * Runs a borderless dialog that creates, edits and deletes named "open" entries, stored through
 * XmlRW in the owning CommandForm's config directory. Each entry either launches a file, shortcut
 * or folder path or opens a web address. Each entry is a three-string array: kind ("0" for a path,
 * "1" for an address), the target, and the file flag as a boolean string. The New/Edit, way
 * one/way two and file/folder radio groups decide which inputs are shown, enabled or cleared.
 * Saving or deleting reports an index to the CommandEditForm through ReceveExData(2, …), and
 * deleting also renumbers command data and keys on the CommandForm, so both form properties must
 * be set before the dialog is shown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using ControlExs;


namespace OBTAFEN.MainChildForms
{
	public class SetOpenForm : Form
	{
		private ImageButton btnClose;
		private ImageButton btnCancel;
		private ImageButton btnSure;
		private Label labHtml;
		private QQRadioButton rbtnWayone;
		private QQRadioButton rbtnWaytwo;
		private ImageButton btnOpen;
		private KangCtrl.MyComboBox comboOpen;
		private ImageButton btnDelete;
		private Panel panel1;
		private QQRadioButton rbtnEdit;
		private QQRadioButton rbtnNew;
		private Panel panel2;
		private QQRadioButton rbtnFile;
		private QQRadioButton rbtnFolder;
		private TextEx OpenName;
		private TextEx OpenFileDir;
		private TextEx OpenHtmlDir;
		/// <summary>
		/// Shared by every prompt in this form; each prompt replaces it, and the code reads its
		/// DialogResult right after ShowDialog.
		/// </summary>
		public QQMessageBox setopenMsgBox;

		private CommandForm commandForm;

		private CommandEditForm commandEditForm;

		private IContainer components = null;

		private XmlRW _myXml = new XmlRW();

		private Common _myCommon = new Common();

		/// <summary>
		/// Copied from the CommandForm's selected config directory on load; stays empty until then,
		/// so InitOpensList must not run before the form loads.
		/// </summary>
		private string ExConfigXMLDir = string.Empty;

		/// <summary>
		/// Number of entries found by the last InitOpensList. With zero, edit loading is skipped
		/// and closing reports -1 to the edit form.
		/// </summary>
		private int m_nopensnum = 0;

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(SetOpenForm));
			this.btnClose = new ImageButton();
			this.btnCancel = new ImageButton();
			this.btnSure = new ImageButton();
			this.labHtml = new Label();
			this.rbtnWayone = new QQRadioButton();
			this.rbtnWaytwo = new QQRadioButton();
			this.btnOpen = new ImageButton();
			this.comboOpen = new KangCtrl.MyComboBox();
			this.btnDelete = new ImageButton();
			this.panel1 = new Panel();
			this.rbtnEdit = new QQRadioButton();
			this.rbtnNew = new QQRadioButton();
			this.panel2 = new Panel();
			this.rbtnFile = new QQRadioButton();
			this.rbtnFolder = new QQRadioButton();
			this.OpenName = new TextEx();
			this.OpenFileDir = new TextEx();
			this.OpenHtmlDir = new TextEx();
			((ISupportInitialize)this.btnClose).BeginInit();
			((ISupportInitialize)this.btnCancel).BeginInit();
			((ISupportInitialize)this.btnSure).BeginInit();
			((ISupportInitialize)this.btnOpen).BeginInit();
			((ISupportInitialize)this.btnDelete).BeginInit();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// btnClose
			this.btnClose.BackColor = Color.Transparent;
			this.btnClose.DialogResult = DialogResult.None;
			this.btnClose.DownImage = OBTAFEN.Properties.Resources.ConfigFormClosed;
			this.btnClose.HoverImage = OBTAFEN.Properties.Resources.ConfigFormClosing;
			this.btnClose.IsSmall = false;
			this.btnClose.Location = new Point(359, 22);
			this.btnClose.Name = "btnClose";
			this.btnClose.NormalImage = OBTAFEN.Properties.Resources.ConfigFormClose;
			this.btnClose.Size = new Size(10, 8);
			this.btnClose.SizeMode = PictureBoxSizeMode.AutoSize;
			this.btnClose.TabIndex = 60;
			this.btnClose.TabStop = false;
			this.btnClose.ToolTipText = null;
			this.btnClose.Click += new EventHandler(this.btnClose_Click);
			// btnCancel
			this.btnCancel.BackColor = Color.Transparent;
			this.btnCancel.DialogResult = DialogResult.None;
			this.btnCancel.DownImage = OBTAFEN.Properties.Resources.CBtned;
			this.btnCancel.Font = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
			this.btnCancel.HoverImage = OBTAFEN.Properties.Resources.CBtning;
			this.btnCancel.IsSmall = false;
			this.btnCancel.Location = new Point(287, 235);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.NormalImage = OBTAFEN.Properties.Resources.CBtn;
			this.btnCancel.Size = new Size(83, 29);
			this.btnCancel.SizeMode = PictureBoxSizeMode.AutoSize;
			this.btnCancel.TabIndex = 62;
			this.btnCancel.TabStop = false;
			this.btnCancel.ToolTipText = null;
			this.btnCancel.Click += new EventHandler(this.btnClose_Click);
			// btnSure
			this.btnSure.BackColor = Color.Transparent;
			this.btnSure.DialogResult = DialogResult.None;
			this.btnSure.DownImage = OBTAFEN.Properties.Resources.okBtned;
			this.btnSure.Font = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
			this.btnSure.HoverImage = OBTAFEN.Properties.Resources.okBtning;
			this.btnSure.IsSmall = false;
			this.btnSure.Location = new Point(200, 235);
			this.btnSure.Name = "btnSure";
			this.btnSure.NormalImage = OBTAFEN.Properties.Resources.okBtn;
			this.btnSure.Size = new Size(83, 29);
			this.btnSure.SizeMode = PictureBoxSizeMode.AutoSize;
			this.btnSure.TabIndex = 61;
			this.btnSure.TabStop = false;
			this.btnSure.ToolTipText = null;
			this.btnSure.Click += new EventHandler(this.btnSure_Click);
			// labHtml
			this.labHtml.BackColor = Color.Transparent;
			this.labHtml.Font = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
			this.labHtml.ForeColor = Color.White;
			this.labHtml.Location = new Point(33, 179);
			this.labHtml.Name = "labHtml";
			this.labHtml.Size = new Size(339, 24);
			this.labHtml.TabIndex = 72;
			this.labHtml.Text = "请输入Internet地址";
			this.labHtml.TextAlign = ContentAlignment.MiddleLeft;
			// rbtnWayone
			this.rbtnWayone.BackColor = Color.Transparent;
			this.rbtnWayone.Checked = true;
			this.rbtnWayone.Font = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
			this.rbtnWayone.ForeColor = Color.White;
			this.rbtnWayone.Location = new Point(26, 110);
			this.rbtnWayone.Name = "rbtnWayone";
			this.rbtnWayone.Size = new Size(346, 24);
			this.rbtnWayone.TabIndex = 74;
			this.rbtnWayone.TabStop = true;
			this.rbtnWayone.Tag = "";
			this.rbtnWayone.Text = "方式一:";
			this.rbtnWayone.UseVisualStyleBackColor = false;
			this.rbtnWayone.CheckedChanged += new EventHandler(this.rbtnWayone_CheckedChanged);
			// rbtnWaytwo
			this.rbtnWaytwo.BackColor = Color.Transparent;
			this.rbtnWaytwo.Font = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
			this.rbtnWaytwo.ForeColor = Color.White;
			this.rbtnWaytwo.Location = new Point(26, 158);
			this.rbtnWaytwo.Name = "rbtnWaytwo";
			this.rbtnWaytwo.Size = new Size(340, 24);
			this.rbtnWaytwo.TabIndex = 75;
			this.rbtnWaytwo.Tag = "";
			this.rbtnWaytwo.Text = "方式二:";
			this.rbtnWaytwo.UseVisualStyleBackColor = false;
			// btnOpen
			this.btnOpen.BackColor = Color.Transparent;
			this.btnOpen.DialogResult = DialogResult.None;
			this.btnOpen.DownImage = OBTAFEN.Properties.Resources.ConfigFormBtned2;
			this.btnOpen.Font = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
			this.btnOpen.HoverImage = OBTAFEN.Properties.Resources.ConfigFormBtning2;
			this.btnOpen.IsSmall = false;
			this.btnOpen.Location = new Point(290, 131);
			this.btnOpen.Name = "btnOpen";
			this.btnOpen.NormalImage = OBTAFEN.Properties.Resources.ConfigFormBtn2;
			this.btnOpen.Size = new Size(45, 15);
			this.btnOpen.SizeMode = PictureBoxSizeMode.AutoSize;
			this.btnOpen.TabIndex = 77;
			this.btnOpen.TabStop = false;
			this.btnOpen.Text = "----";
			this.btnOpen.ToolTipText = "";
			this.btnOpen.Click += new EventHandler(this.btnOpen_Click);
			// comboOpen
			this.comboOpen.BackColor = Color.FromArgb(34, 34, 61);
			this.comboOpen.DrawMode = DrawMode.OwnerDrawFixed;
			this.comboOpen.DropDownHeight = 180;
			this.comboOpen.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboOpen.Font = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
			this.comboOpen.ForeColor = Color.White;
			this.comboOpen.FormattingEnabled = true;
			this.comboOpen.IntegralHeight = false;
			this.comboOpen.Location = new Point(24, 60);
			this.comboOpen.MaxDropDownItems = 10;
			this.comboOpen.Name = "comboOpen";
			this.comboOpen.Size = new Size(160, 22);
			this.comboOpen.TabIndex = 80;
			this.comboOpen.Visible = false;
			this.comboOpen.SelectedIndexChanged += new EventHandler(this.comboOpen_SelectedIndexChanged);
			// btnDelete
			this.btnDelete.BackColor = Color.Transparent;
			this.btnDelete.DialogResult = DialogResult.None;
			this.btnDelete.DownImage = OBTAFEN.Properties.Resources.DefaultBtnend;
			this.btnDelete.Font = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
			this.btnDelete.HoverImage = OBTAFEN.Properties.Resources.DefaultBtning;
			this.btnDelete.IsSmall = false;
			this.btnDelete.Location = new Point(198, 61);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.NormalImage = OBTAFEN.Properties.Resources.DefaultBtn;
			this.btnDelete.Size = new Size(60, 20);
			this.btnDelete.TabIndex = 83;
			this.btnDelete.TabStop = false;
			this.btnDelete.Text = "删除";
			this.btnDelete.ToolTipText = null;
			this.btnDelete.Visible = false;
			this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
			// panel1
			this.panel1.BackColor = Color.Transparent;
			this.panel1.Controls.Add(this.rbtnEdit);
			this.panel1.Controls.Add(this.rbtnNew);
			this.panel1.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.panel1.Location = new Point(22, 25);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size(227, 30);
			this.panel1.TabIndex = 84;
			// rbtnEdit
			this.rbtnEdit.BackColor = Color.Transparent;
			this.rbtnEdit.Font = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
			this.rbtnEdit.ForeColor = Color.White;
			this.rbtnEdit.Location = new Point(131, 3);
			this.rbtnEdit.Name = "rbtnEdit";
			this.rbtnEdit.Size = new Size(77, 24);
			this.rbtnEdit.TabIndex = 83;
			this.rbtnEdit.TabStop = true;
			this.rbtnEdit.Tag = "";
			this.rbtnEdit.Text = "编辑";
			this.rbtnEdit.UseVisualStyleBackColor = false;
			// rbtnNew
			this.rbtnNew.BackColor = Color.Transparent;
			this.rbtnNew.Checked = true;
			this.rbtnNew.Font = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
			this.rbtnNew.ForeColor = Color.White;
			this.rbtnNew.Location = new Point(4, 3);
			this.rbtnNew.Name = "rbtnNew";
			this.rbtnNew.Size = new Size(77, 24);
			this.rbtnNew.TabIndex = 82;
			this.rbtnNew.TabStop = true;
			this.rbtnNew.Tag = "";
			this.rbtnNew.Text = "创建";
			this.rbtnNew.UseVisualStyleBackColor = false;
			this.rbtnNew.CheckedChanged += new EventHandler(this.rbtnNew_CheckedChanged);
			// panel2
			this.panel2.BackColor = Color.Transparent;
			this.panel2.Controls.Add(this.rbtnFile);
			this.panel2.Controls.Add(this.rbtnFolder);
			this.panel2.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.panel2.Location = new Point(20, 84);
			this.panel2.Name = "panel2";
			this.panel2.Size = new Size(347, 30);
			this.panel2.TabIndex = 86;
			// rbtnFile
			this.rbtnFile.BackColor = Color.Transparent;
			this.rbtnFile.Checked = true;
			this.rbtnFile.Font = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
			this.rbtnFile.ForeColor = Color.White;
			this.rbtnFile.Location = new Point(6, 3);
			this.rbtnFile.Name = "rbtnFile";
			this.rbtnFile.Size = new Size(240, 24);
			this.rbtnFile.TabIndex = 86;
			this.rbtnFile.TabStop = true;
			this.rbtnFile.Text = "应用程序、文件或快捷方式";
			this.rbtnFile.UseVisualStyleBackColor = false;
			this.rbtnFile.CheckedChanged += new EventHandler(this.rbtnFile_CheckedChanged);
			// rbtnFolder
			this.rbtnFolder.BackColor = Color.Transparent;
			this.rbtnFolder.Font = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
			this.rbtnFolder.ForeColor = Color.White;
			this.rbtnFolder.Location = new Point(265, 3);
			this.rbtnFolder.Name = "rbtnFolder";
			this.rbtnFolder.Size = new Size(69, 24);
			this.rbtnFolder.TabIndex = 80;
			this.rbtnFolder.Text = "文件夹";
			this.rbtnFolder.UseVisualStyleBackColor = false;
			// OpenName
			this.OpenName.BackColor = Color.FromArgb(34, 34, 61);
			this.OpenName.BorderStyle = BorderStyle.FixedSingle;
			this.OpenName.ForeColor = Color.White;
			this.OpenName.Location = new Point(24, 61);
			this.OpenName.Name = "OpenName";
			this.OpenName.Size = new Size(135, 21);
			this.OpenName.TabIndex = 87;
			// OpenFileDir
			this.OpenFileDir.BackColor = Color.FromArgb(34, 34, 61);
			this.OpenFileDir.BorderStyle = BorderStyle.FixedSingle;
			this.OpenFileDir.ForeColor = Color.White;
			this.OpenFileDir.Location = new Point(26, 136);
			this.OpenFileDir.Name = "OpenFileDir";
			this.OpenFileDir.Size = new Size(195, 21);
			this.OpenFileDir.TabIndex = 88;
			// OpenHtmlDir
			this.OpenHtmlDir.BackColor = Color.FromArgb(34, 34, 61);
			this.OpenHtmlDir.BorderStyle = BorderStyle.FixedSingle;
			this.OpenHtmlDir.ForeColor = Color.White;
			this.OpenHtmlDir.Location = new Point(26, 206);
			this.OpenHtmlDir.Name = "OpenHtmlDir";
			this.OpenHtmlDir.Size = new Size(195, 21);
			this.OpenHtmlDir.TabIndex = 89;
			// SetOpenForm
			this.AutoScaleMode = AutoScaleMode.None;
			this.BackColor = Color.FromArgb(60, 60, 60);
			this.BackgroundImage = OBTAFEN.Properties.Resources.SetOpenForm;
			this.BackgroundImageLayout = ImageLayout.None;
			this.ClientSize = new Size(394, 277);
			this.ControlBox = false;
			this.Controls.Add(this.OpenHtmlDir);
			this.Controls.Add(this.OpenFileDir);
			this.Controls.Add(this.OpenName);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.btnOpen);
			this.Controls.Add(this.rbtnWaytwo);
			this.Controls.Add(this.rbtnWayone);
			this.Controls.Add(this.labHtml);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnSure);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.comboOpen);
			this.Controls.Add(this.panel1);
			this.DoubleBuffered = true;
			this.ForeColor = Color.White;
			this.FormBorderStyle = FormBorderStyle.None;
			this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
			this.Name = "SetOpenForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Load += new EventHandler(this.SetOpenForm_Load);
			this.MouseDown += new MouseEventHandler(this.SetOpenForm_MouseDown);
			((ISupportInitialize)this.btnClose).EndInit();
			((ISupportInitialize)this.btnCancel).EndInit();
			((ISupportInitialize)this.btnSure).EndInit();
			((ISupportInitialize)this.btnOpen).EndInit();
			((ISupportInitialize)this.btnDelete).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		public CommandForm _mycommandFrm
		{
			get
			{
				return this.commandForm;
			}
			set
			{
				this.commandForm = value;
			}
		}

		public CommandEditForm _mycommandeditFrm
		{
			get
			{
				return this.commandEditForm;
			}
			set
			{
				this.commandEditForm = value;
			}
		}

		public SetOpenForm()
		{
			this.InitializeComponent();
			this.SetFrmStyle();
		}

		~SetOpenForm()
		{
		}

		public void SetFrmStyle()
		{
			base.SetStyle(ControlStyles.UserPaint, true);
			base.SetStyle(ControlStyles.DoubleBuffer, true);
			base.SetStyle(ControlStyles.ResizeRedraw, true);
			base.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
		}

		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams cp = base.CreateParams;
				// The extra window style bit is added only at run time, so the designer draws the
				// form normally.
				if (!base.DesignMode)
				{
					cp.ExStyle |= 0x02000000;
				}
				return cp;
			}
		}

		/// <summary>
		/// Setting SelectedIndex to 0 raises comboOpen_SelectedIndexChanged, which loads the first
		/// entry only if Edit is already checked. With no entries, Edit is disabled so the empty
		/// combo can never be chosen.
		/// </summary>
		private void InitOpensList()
		{
			this.comboOpen.Items.Clear();
			this._myXml.ReadOpens(this.ExConfigXMLDir);
			this.m_nopensnum = this._myXml.OpensNum;
			if (this.m_nopensnum > 0)
			{
				for (int i = 0; i < this.m_nopensnum; i++)
				{
					this.comboOpen.Items.Add(this._myXml.liOpenName[i]);
				}
				this.comboOpen.SelectedIndex = 0;
			}
			else
			{
				this.rbtnNew.Checked = true;
				this.rbtnEdit.Enabled = false;
			}
		}

		/// <summary>
		/// Order matters here: ExConfigXMLDir must come from _mycommandFrm before InitOpensList
		/// reads the entries, so a null _mycommandFrm fails at this point.
		/// </summary>
		private void SetOpenForm_Load(object sender, EventArgs e)
		{
			this.SetLanguage();
			BitmapRegion.CreateControlRegion(this, new Bitmap(FrmMain.FrmMy.CurSetOpenFormImg));
			this.ExConfigXMLDir = this._mycommandFrm.m_sSeltCogDir;
			this.InitOpensList();
			base.Opacity = 0.96;
		}

		/// <summary>
		/// rbtnEdit has no handler of its own, so this one also runs when New loses its check and
		/// switches the form to edit mode. It checks way one before the file option and then clears
		/// the text, because those radio handlers would otherwise wipe a freshly loaded path.
		/// </summary>
		private void rbtnNew_CheckedChanged(object sender, EventArgs e)
		{
			if (this.rbtnNew.Checked)
			{
				this.OpenName.Visible = true;
				this.comboOpen.Visible = false;
				this.btnDelete.Visible = false;
				this.rbtnWayone.Checked = true;
				this.rbtnFile.Checked = true;
				this.OpenFileDir.Text = string.Empty;
				this.OpenHtmlDir.Text = string.Empty;
				return;
			}
			this.OpenName.Visible = false;
			this.comboOpen.Visible = true;
			this.btnDelete.Visible = true;
			if (this.m_nopensnum > 0)
			{
				this.comboOpen.SelectedIndex = 0;
				string name = this.comboOpen.SelectedItem.ToString();
				string[] detail = this._myXml.SelectOpen(this.ExConfigXMLDir, name);
				// detail[0] "0" is a path entry whose detail[2] restores File or Folder; anything
				// else is treated as an address in detail[1]. rbtnFile is set before the text
				// because rbtnFile_CheckedChanged clears OpenFileDir.
				if (detail[0] == "0")
				{
					this.rbtnWayone.Checked = true;
					this.rbtnFile.Checked = Convert.ToBoolean(detail[2]);
					this.OpenFileDir.Text = detail[1];
					return;
				}
				this.rbtnWaytwo.Checked = true;
				this.OpenHtmlDir.Text = detail[1];
			}
		}

		/// <summary>
		/// One handler serves both ways: the checked branch enables the path inputs, and the else
		/// branch enables the address box and clears the path. Switching in either direction
		/// therefore discards what was typed in the other field.
		/// </summary>
		private void rbtnWayone_CheckedChanged(object sender, EventArgs e)
		{
			if (this.rbtnWayone.Checked)
			{
				this.OpenFileDir.Enabled = true;
				this.OpenHtmlDir.Enabled = false;
				this.btnOpen.Enabled = true;
				this.rbtnFile.Enabled = true;
				this.rbtnFolder.Enabled = true;
				this.OpenHtmlDir.Enabled = false;
				this.OpenHtmlDir.Text = string.Empty;
				return;
			}
			this.OpenFileDir.Enabled = false;
			this.OpenHtmlDir.Enabled = true;
			this.btnOpen.Enabled = false;
			this.rbtnFile.Enabled = false;
			this.rbtnFolder.Enabled = false;
			this.rbtnFolder.Checked = false;
			this.OpenHtmlDir.Enabled = true;
			this.OpenFileDir.Text = string.Empty;
		}

		/// <summary>
		/// Runs on both check and uncheck, so any switch between file and folder drops the old
		/// path; loaders must set this option before filling OpenFileDir.
		/// </summary>
		private void rbtnFile_CheckedChanged(object sender, EventArgs e)
		{
			this.OpenFileDir.Text = string.Empty;
		}

		private void comboOpen_SelectedIndexChanged(object sender, EventArgs e)
		{
			string name = string.Empty;
			// While New is checked the combo is hidden, so selection changes made by InitOpensList
			// load nothing.
			if (this.rbtnEdit.Checked && this.m_nopensnum > 0)
			{
				name = this.comboOpen.SelectedItem.ToString();
				string[] detail = this._myXml.SelectOpen(this.ExConfigXMLDir, name);
				if (detail[0] == "0")
				{
					this.rbtnWayone.Checked = true;
					this.rbtnFile.Checked = Convert.ToBoolean(detail[2]);
					this.OpenFileDir.Text = detail[1];
					return;
				}
				this.rbtnWaytwo.Checked = true;
				this.OpenHtmlDir.Text = detail[1];
			}
		}

		/// <summary>
		/// Steps run in a fixed order. DeleteOpen and UpdateCmdData both read
		/// comboOpen.SelectedItem and SelectedIndex, so they must run before InitOpensList rebuilds
		/// the list. UpdateCmdData also removes the item, so it must follow DeleteOpen.
		/// </summary>
		private void btnDelete_Click(object sender, EventArgs e)
		{
			if (!this.rbtnEdit.Checked)
			{
				return;
			}
			string message = FrmMain.FrmMy.liCurrentLan[137] + FrmMain.FrmMy.liCurrentLan[84] + this.comboOpen.SelectedItem.ToString() + "?";
			this.setopenMsgBox = new QQMessageBox(message, "", QQMessageBoxIcon.Question, QQMessageBoxButtons.OKCancel);
			this.setopenMsgBox.ShowDialog();
			if (this.setopenMsgBox.DialogResult != DialogResult.OK)
			{
				return;
			}
			this._myXml.DeleteOpen(this.ExConfigXMLDir, this.comboOpen.SelectedItem.ToString());
			// The offset is 300 plus the combo position: deleting the entry at position 2 passes
			// 302 to DeleteOpen.
			this.DeleteOpen(FrmMain.FrmMy.liCurrentLan[84] + this.comboOpen.SelectedItem.ToString(), this.comboOpen.SelectedIndex + 300);
			this.UpdateCmdData();
			this.OpenFileDir.Text = string.Empty;
			this.OpenHtmlDir.Text = string.Empty;
			this.rbtnFile.Checked = true;
			this.rbtnWayone.Checked = true;
			this.InitOpensList();
			// The edit form reloads its list and is told there is no selection (-1).
			this._mycommandeditFrm.ReceveExData(2, -1);
			if (this.m_nopensnum != 0)
			{
				return;
			}
			// The last entry is gone: the dialog closes unless the user chooses OK to stay and
			// create a new one.
			this.setopenMsgBox = new QQMessageBox(FrmMain.FrmMy.liCurrentLan[142], "", QQMessageBoxIcon.Question, QQMessageBoxButtons.OKCancel);
			this.setopenMsgBox.ShowDialog();
			if (this.setopenMsgBox.DialogResult == DialogResult.OK)
			{
				return;
			}
			base.Close();
		}

		/// <summary>
		/// Removes the selected name from the combo, then rewrites the command data for each
		/// remaining item with its new position. For example, if the list was A, B, C and B is
		/// deleted, C is rewritten at position 1. The command panel is then cleared and reloaded
		/// from the config directory.
		/// </summary>
		public void UpdateCmdData()
		{
			this.comboOpen.Items.Remove(this.comboOpen.SelectedItem.ToString());
			string configDir = this._mycommandFrm.m_sSeltCogDir;
			for (int i = 0; i < this.comboOpen.Items.Count; i++)
			{
				this._myXml.modifyCmdData(i, FrmMain.FrmMy.liCurrentLan[84] + this.comboOpen.Items[i].ToString(), configDir, 300);
			}
			this._mycommandFrm.panelCommandName.Controls.Clear();
			this._mycommandFrm.LoadCmd(this._mycommandFrm.m_sSeltCogDir);
		}

		/// <summary>
		/// Any of the first seven keys whose name equals deletetext is restored by RestoreInitKey.
		/// Command data values from index up to 399 then shift down by one: with index 302, a value
		/// of 305 becomes 304, while 301 and 400 stay unchanged. Finally any command with the same
		/// text is deleted and the keys are reloaded.
		/// </summary>
		private void DeleteOpen(string deletetext, int index)
		{
			string configDir = this._mycommandFrm.m_sSeltCogDir;
			this._myXml.ReadKeys(configDir);
			for (int i = 0; i < 7; i++)
			{
				if (deletetext == this._myXml.liKeyName[i])
				{
					this._mycommandFrm.RestoreInitKey(i);
				}
			}
			for (int i = 0; i < this._mycommandFrm.commandData.Length; i++)
			{
				if (this._mycommandFrm.commandData[i] >= index && this._mycommandFrm.commandData[i] < 400)
				{
					this._mycommandFrm.commandData[i] = this._mycommandFrm.commandData[i] - 1;
				}
			}
			this._mycommandFrm.SaveFile(CmdSaveType.CmdSave);
			this._myXml.ReadCommands(configDir);
			for (int j = 0; j < this._myXml.CommandsNum; j++)
			{
				if (deletetext == this._myXml.liCommandText[j])
				{
					this._myXml.DeleteCommand(configDir, deletetext);
					this._mycommandFrm.UpdataCommands();
				}
			}
			this._mycommandFrm.LoadKeys(configDir);
		}

		/// <summary>
		/// Browsing works only in way one; in way two the button is also disabled by
		/// rbtnWayone_CheckedChanged.
		/// </summary>
		private void btnOpen_Click(object sender, EventArgs e)
		{
			if (this.rbtnWayone.Checked)
			{
				if (!this.rbtnFolder.Checked)
				{
					OpenFileDialog openFileDialog = new OpenFileDialog();
					openFileDialog.Filter = "The executable file (*.exe)|*.lnk;*.exe|All files|*.*";
					openFileDialog.Title = "Open";
					openFileDialog.RestoreDirectory = true;
					// Shortcuts are not resolved, so picking a .lnk stores the shortcut's own path
					// rather than its target.
					openFileDialog.DereferenceLinks = false;
					if (openFileDialog.ShowDialog() == DialogResult.OK)
					{
						this.OpenFileDir.Text = openFileDialog.FileName;
						return;
					}
				}
				else
				{
					FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
					folderBrowserDialog.RootFolder = Environment.SpecialFolder.Desktop;
					folderBrowserDialog.SelectedPath = "C:\\";
					folderBrowserDialog.ShowNewFolderButton = true;
					folderBrowserDialog.Description = "Choose the folder you open";
					if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
					{
						this.OpenFileDir.Text = folderBrowserDialog.SelectedPath;
					}
				}
			}
		}

		/// <summary>
		/// The value from ReadOpens is taken before anything is written, and a new entry passes it
		/// to the edit form as its index. The guard requires a name in New mode or a selection in
		/// Edit mode, plus a non-empty path or address; otherwise the generic warning at the end is
		/// shown.
		/// </summary>
		private void btnSure_Click(object sender, EventArgs e)
		{
			int newIndex = this._myXml.ReadOpens(this._mycommandFrm.m_sSeltCogDir);
			string kind = string.Empty;
			string target = string.Empty;
			string isFile = string.Empty;
			if ((this.rbtnNew.Checked && this.OpenName.Text.Trim().Length > 0 && this.OpenFileDir.Text.Length > 0) || (this.rbtnNew.Checked && this.OpenName.Text.Trim().Length > 0 && this.OpenHtmlDir.Text.Length > 0) || (this.rbtnEdit.Checked && this.comboOpen.SelectedIndex >= 0 && this.OpenFileDir.Text.Length > 0) || (this.rbtnEdit.Checked && this.comboOpen.SelectedIndex >= 0 && this.OpenHtmlDir.Text.Length > 0))
			{
				if (this.rbtnNew.Checked)
				{
					// TraversalOpens sets isSameOpen when the typed name is already stored; a
					// duplicate name never gets a second entry.
					this._myXml.TraversalOpens(this.ExConfigXMLDir, this.OpenName.Text);
					if (!this._myXml.isSameOpen)
					{
						if (this.rbtnWayone.Checked)
						{
							kind = "0";
							target = this.OpenFileDir.Text;
							isFile = this.rbtnFile.Checked.ToString();
						}
						else
						{
							string address = this.OpenHtmlDir.Text;
							if (!this._myCommon.IsUrl(address))
							{
								this.setopenMsgBox = new QQMessageBox(FrmMain.FrmMy.liCurrentLan[143], "", QQMessageBoxIcon.Hand, QQMessageBoxButtons.OK);
								this.setopenMsgBox.ShowDialog();
								return;
							}
							if (!this.OpenHtmlDir.Text.StartsWith("http://") && !this.OpenHtmlDir.Text.StartsWith("https://"))
							{
								address = "http://" + this.OpenHtmlDir.Text;
							}
							kind = "1";
							target = address;
							// For addresses the file flag is still stored, but loaders read
							// detail[2] only for kind "0".
							isFile = this.rbtnFile.Checked.ToString();
						}
						string[] detail = new string[]
						{
							kind,
							target,
							isFile
						};
						this._myXml.WriteOpen(this.ExConfigXMLDir, this.OpenName.Text, detail);
						this._mycommandeditFrm.ReceveExData(2, newIndex);
					}
					else
					{
						// On a duplicate name, OK switches to edit mode and loads the stored
						// entry, then selects its name in the combo. Cancel clears the name box
						// instead. Either way the dialog stays open.
						string sameName = this.OpenName.Text;
						this.setopenMsgBox = new QQMessageBox(FrmMain.FrmMy.liCurrentLan[144], "", QQMessageBoxIcon.Question, QQMessageBoxButtons.OKCancel);
						this.setopenMsgBox.ShowDialog();
						if (this.setopenMsgBox.DialogResult == DialogResult.OK)
						{
							this.rbtnEdit.Checked = true;
							string[] stored = this._myXml.SelectOpen(this.ExConfigXMLDir, sameName);
							if (stored[0] == "0")
							{
								this.rbtnWayone.Checked = true;
								this.rbtnFile.Checked = Convert.ToBoolean(stored[2]);
								this.OpenFileDir.Text = stored[1];
							}
							else
							{
								this.rbtnWaytwo.Checked = true;
								this.OpenHtmlDir.Text = stored[1];
							}
							for (int i = 0; i < this.comboOpen.Items.Count; i++)
							{
								if (sameName == this.comboOpen.GetItemText(this.comboOpen.Items[i]))
								{
									this.comboOpen.SelectedIndex = i;
									break;
								}
							}
						}
						else
						{
							this.OpenName.Clear();
						}
						return;
					}
				}
				else
				{
					// Edit mode writes through EditOpen and reports the selected combo index to
					// the edit form; if nothing is written, the same index is still reported.
					string[] stored = this._myXml.SelectOpen(this.ExConfigXMLDir, this.comboOpen.SelectedItem.ToString());
					if (this.OpenFileDir.Text != stored[1] || this.OpenHtmlDir.Text != stored[1] || this.rbtnFile.Checked.ToString() != stored[2])
					{
						if (this.rbtnWayone.Checked)
						{
							kind = "0";
							target = this.OpenFileDir.Text;
							isFile = this.rbtnFile.Checked.ToString();
						}
						else
						{
							string address = this.OpenHtmlDir.Text;
							if (!this._myCommon.IsUrl(address))
							{
								this.setopenMsgBox = new QQMessageBox(FrmMain.FrmMy.liCurrentLan[143], "", QQMessageBoxIcon.Hand, QQMessageBoxButtons.OK);
								this.setopenMsgBox.ShowDialog();
								return;
							}
							if (!this.OpenHtmlDir.Text.StartsWith("http://") && !this.OpenHtmlDir.Text.StartsWith("https://"))
							{
								address = "http://" + this.OpenHtmlDir.Text;
							}
							kind = "1";
							target = address;
							isFile = this.rbtnFile.Checked.ToString();
						}
						string[] detail = new string[]
						{
							kind,
							target,
							isFile
						};
						this._myXml.EditOpen(this.ExConfigXMLDir, this.comboOpen.SelectedItem.ToString(), detail);
						this._mycommandeditFrm.ReceveExData(2, this.comboOpen.SelectedIndex);
					}
					else
					{
						this._mycommandeditFrm.ReceveExData(2, this.comboOpen.SelectedIndex);
					}
				}
				base.Close();
				return;
			}
			this.setopenMsgBox = new QQMessageBox(FrmMain.FrmMy.liCurrentLan[141], "", QQMessageBoxIcon.Hand, QQMessageBoxButtons.OK);
			this.setopenMsgBox.ShowDialog();
		}

		/// <summary>
		/// Cancel is wired here too. With no entries left, the edit form receives -1 so it holds no
		/// selection.
		/// </summary>
		private void btnClose_Click(object sender, EventArgs e)
		{
			if (this.m_nopensnum == 0)
			{
				this._mycommandeditFrm.ReceveExData(2, -1);
			}
			base.Close();
		}

		/// <summary>
		/// The form has no border, so a mouse press anywhere on it is passed to MoveForm with the
		/// window handle to drag the dialog.
		/// </summary>
		private void SetOpenForm_MouseDown(object sender, MouseEventArgs e)
		{
			this._myCommon.MoveForm(base.Handle);
		}

		private void SetImage()
		{
			this.BackgroundImage = FrmMain.FrmMy.CurSetOpenFormImg;
		}

		/// <summary>
		/// Radio buttons, the label and the buttons use bold text at fontSize, while the text boxes
		/// and the combo always use 10 point regardless of fontSize.
		/// </summary>
		private void SetFont(float fontSize, string fontName)
		{
            this.Font = new System.Drawing.Font(fontName, fontSize, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.rbtnNew.Font = new System.Drawing.Font(fontName, fontSize, System.Drawing.FontStyle.Bold);
            this.rbtnEdit.Font = new System.Drawing.Font(fontName, fontSize, System.Drawing.FontStyle.Bold);
            this.rbtnWayone.Font = new System.Drawing.Font(fontName, fontSize, System.Drawing.FontStyle.Bold);
            this.rbtnFile.Font = new System.Drawing.Font(fontName, fontSize, System.Drawing.FontStyle.Bold);
            this.rbtnFolder.Font = new System.Drawing.Font(fontName, fontSize, System.Drawing.FontStyle.Bold);
            this.rbtnWaytwo.Font = new System.Drawing.Font(fontName, fontSize, System.Drawing.FontStyle.Bold);
            this.labHtml.Font = new System.Drawing.Font(fontName, fontSize, System.Drawing.FontStyle.Bold);
            this.btnDelete.Font = new System.Drawing.Font(fontName, fontSize, System.Drawing.FontStyle.Bold);
            this.btnSure.Font = new System.Drawing.Font(fontName, fontSize, System.Drawing.FontStyle.Bold);
            this.btnCancel.Font = new System.Drawing.Font(fontName, fontSize, System.Drawing.FontStyle.Bold);
            this.OpenName.Font = new System.Drawing.Font(fontName, 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.OpenFileDir.Font = new System.Drawing.Font(fontName, 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.OpenHtmlDir.Font = new System.Drawing.Font(fontName, 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.comboOpen.Font = new System.Drawing.Font(fontName, 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
		}

		/// <summary>
		/// Captions come from fixed positions in the current language list; then font and
		/// background image are applied, so calling this again after a language change refreshes
		/// all three.
		/// </summary>
		private void SetLanguage()
		{
			this.rbtnNew.Text = FrmMain.FrmMy.liCurrentLan[88];
			this.rbtnEdit.Text = FrmMain.FrmMy.liCurrentLan[89];
			this.rbtnWayone.Text = FrmMain.FrmMy.liCurrentLan[96];
			this.rbtnFile.Text = FrmMain.FrmMy.liCurrentLan[97];
			this.rbtnFolder.Text = FrmMain.FrmMy.liCurrentLan[98];
			this.rbtnWaytwo.Text = FrmMain.FrmMy.liCurrentLan[99];
			this.labHtml.Text = FrmMain.FrmMy.liCurrentLan[100];
			this.btnDelete.Text = FrmMain.FrmMy.liCurrentLan[93];
			this.SetFont(9f, FrmMain.FrmMy.FontName);
			this.SetImage();
		}
	}
}
