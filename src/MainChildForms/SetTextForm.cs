/*
 * A dialog for creating, editing and deleting named texts that are stored through XmlRW under the
 * configuration folder of the linked CommandForm. The caller must set _mycommandFrm and
 * _mycommandeditFrm before showing it: Load reads the folder path from the command form and fills
 * the combo box with the stored names. The "create" and "edit" radio buttons switch between typing
 * a new name and picking an existing one. Saving or cancelling reports back through ReceveExData
 * on the edit form. Deleting a text also shifts the command form's 200-range data values, restores
 * matching keys and reloads the command form.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Media;
using KangCtrl;

using ControlExs;
using OBTAFEN;

namespace OBTAFEN.MainChildForms
{
    public partial class SetTextForm : Form
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// One reader is shared by every handler, so list fields such as liTextName and isSameText
        /// hold whatever the most recent Read or Traversal call loaded.
        /// </summary>
        private XmlRW _myXml = new XmlRW();
        private Common _myCommon = new Common();

        /// <summary>
        /// Empty until Load copies it from the command form, so no XML call here is valid before
        /// Load.
        /// </summary>
        private string ExConfigXMLDir = string.Empty;
        /// <summary>
        /// Text count cached by the last InitTextsList; it gates edit-mode loading in the handlers
        /// and decides whether closing sends -1.
        /// </summary>
        private int m_ntextsnum = 0;

        public SetTextForm()
        {
            InitializeComponent();
            
            // Runs after InitializeComponent so these paint styles apply on top of the designer
            // settings.
            SetFrmStyle();
            
        }
        ~SetTextForm()
        {

        }
        public void SetFrmStyle()
        {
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
                // The extra extended-style bit is added only at run time, so the designer surface
                // draws as usual.
                if (!this.DesignMode)
                {
                    cp.ExStyle |= 0x02000000;
                }
                return cp;
            }
        }
        /// <summary>
        /// Rebuilds the combo box from the stored texts; nothing else refreshes the list after a
        /// delete.
        /// </summary>
        private void InitTextsList()
        {
            comboText.Items.Clear();
            _myXml.ReadTexts(ExConfigXMLDir);
            m_ntextsnum = _myXml.TextsNum;
            
            if(m_ntextsnum>0)
            {
                for (int i = 0; i < m_ntextsnum; i++)
                {
                    comboText.Items.Add(_myXml.liTextName[i]);
                }
                // Selecting item 0 raises SelectedIndexChanged, which loads that text only when
                // edit mode is on.
                comboText.SelectedIndex = 0;
            }
            else
            {
                // With no texts, the dialog is forced into create mode and edit mode is disabled,
                // since there is nothing to pick.
                rbtnNew.Checked = true;
                rbtnEdit.Enabled = false;
            }
        }

        private void SetTextForm_Load(object sender, EventArgs e)
        {
            // Language runs first so the label and fonts are set before the list loads.
            SetLanguage();
            using (Bitmap skin = global::OBTAFEN.Properties.Resources.HookForm)
                BitmapRegion.CreateControlRegion(this, new Bitmap(skin));


            // The path must be copied before InitTextsList, which reads from it.
            ExConfigXMLDir = _mycommandFrm.m_sSeltCogDir;
            InitTextsList();

            this.Opacity = 0.96;
                        
        }

        /// <summary>
        /// MaxLength limits only what the user types, so text loaded through SelectText can still
        /// be longer; this catches that case before saving.
        /// </summary>
        private bool AllowCount()
        {
            int tbcount = TextCommand.TextLength;
            if (tbcount > 500)
                return false;
            else
                return true;
        }

        private void TextCommand_TextChanged(object sender, EventArgs e)
        {
            if (TextCommand.Text.Length > 0)
            {
                // Characters left out of 500; e.g. 120 characters gives 380, and at 500 or more
                // the label shows 0 instead of a negative count.
                int i = 500 - TextCommand.Text.Length;

                if (i > 0)
                {
                    labAttention.Text = FrmMain.FrmMy.liCurrentLan[175] + i.ToString() + FrmMain.FrmMy.liCurrentLan[176];
                }
                else
                {
                    labAttention.Text = FrmMain.FrmMy.liCurrentLan[175] + "0" + FrmMain.FrmMy.liCurrentLan[176];
                }
            }
            else
            {
                labAttention.Text = FrmMain.FrmMy.liCurrentLan[175] + "500" + FrmMain.FrmMy.liCurrentLan[176];
            }
        }
        
        /// <summary>
        /// Only rbtnNew is wired, so switching to edit mode arrives here as rbtnNew becoming
        /// unchecked.
        /// </summary>
        private void rbtnNew_CheckedChanged(object sender, EventArgs e)
        {
            if (rbtnNew.Checked)
            {
                TextName.Visible = true;
                comboText.Visible = false;
                btnDelete.Visible = false;
                // Clearing the selection leaves the combo box empty for create mode; the combo
                // handler loads nothing because edit mode is off.
                this.comboText.SelectedIndex = -1;
                TextCommand.Text = string.Empty;
            }
            else
            {
                TextName.Visible = false;
                comboText.Visible = true;
                btnDelete.Visible = true;
                // Without this guard, selecting index 0 in an empty list would throw.
                if (m_ntextsnum > 0)
                {
                    this.comboText.SelectedIndex = 0;
                    string strselt = this.comboText.SelectedItem.ToString();
                    TextCommand.Text = _myXml.SelectText(ExConfigXMLDir, strselt);
                }
            }
        }

        private void comboText_SelectedIndexChanged(object sender, EventArgs e)
        {
            string strselt = string.Empty;
            // Loads the picked text only in edit mode with a non-empty list, so the -1 selection
            // set by create mode is ignored.
            if ((rbtnEdit.Checked) && (m_ntextsnum > 0))
            {
                strselt = this.comboText.SelectedItem.ToString();
                TextCommand.Text = _myXml.SelectText(ExConfigXMLDir, strselt);
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (rbtnEdit.Checked)
            {
                string strsave = FrmMain.FrmMy.liCurrentLan[137] + FrmMain.FrmMy.liCurrentLan[83] + this.comboText.SelectedItem.ToString() + "?";
                settextMsgBox = new QQMessageBox(strsave, "", QQMessageBoxIcon.Question, QQMessageBoxButtons.OKCancel);
                settextMsgBox.ShowDialog();
                if (settextMsgBox.DialogResult == DialogResult.OK)
                {

                    // Steps run in a fixed order: DeleteText and UpdateCmdData both read the combo
                    // box's selected item before UpdateCmdData removes it, and InitTextsList then
                    // rebuilds the list from the file.
                    _myXml.DeleteText(ExConfigXMLDir, this.comboText.SelectedItem.ToString());
                    //if deletetext severe flag value,restore init key

                    this.DeleteText(FrmMain.FrmMy.liCurrentLan[83] + this.comboText.SelectedItem.ToString(), this.comboText.SelectedIndex + 200);
                    //reload textlist
                    UpdateCmdData();
                    TextCommand.Text = string.Empty;
                    InitTextsList();
                    _mycommandeditFrm.ReceveExData(1, -1); //flag 
                    // When the last text is gone, OK keeps the dialog open in create mode and
                    // Cancel closes it.
                    if (m_ntextsnum == 0)
                    {
                        settextMsgBox = new QQMessageBox(FrmMain.FrmMy.liCurrentLan[145], "", QQMessageBoxIcon.Question, QQMessageBoxButtons.OKCancel);
                        settextMsgBox.ShowDialog();
                        if (settextMsgBox.DialogResult == DialogResult.OK)
                        {
                            return;
                            
                        }
                        else
                            this.Close();
                    }
                }
            }

        }
        /// <summary>
        /// Removes the selected name from the combo box, then writes each remaining name back with
        /// its new index i, so entries after the removed one move down by one.
        /// </summary>
        public void UpdateCmdData()
        {
            this.comboText.Items.Remove(this.comboText.SelectedItem.ToString());
            string strCmdFile = _mycommandFrm.m_sSeltCogDir;
            //modifycmd

            for (int i = 0; i < this.comboText.Items.Count; i++)
            {
                _myXml.modifyCmdData(i, FrmMain.FrmMy.liCurrentLan[83] + this.comboText.Items[i].ToString(), strCmdFile, 200);
            }


            _mycommandFrm.panelCommandName.Controls.Clear();
            _mycommandFrm.LoadCmd(_mycommandFrm.m_sSeltCogDir);
        }
        private void btnClear_Click(object sender, EventArgs e)
        {
            TextCommand.ReadOnly = false;
            TextCommand.Text = string.Empty;
        }
        private void DeleteText(string deletetext, int index)
        {
            string strCmdFile = _mycommandFrm.m_sSeltCogDir;
            _myXml.ReadKeys(strCmdFile);
            // Exactly seven key names are checked; any key whose name equals the deleted text's
            // label is restored through the command form.
            for (int i = 0; i < 7; i++)
            {
                if (deletetext == _myXml.liKeyName[i])
                {
                    _mycommandFrm.RestoreInitKey(i);
                }
            }


            // Values from index upward that also lie strictly between 200 and 300 drop by one;
            // e.g. deleting combo item 2 gives index 202, and a value of 205 becomes 204.
            for (int j = 0; j < _mycommandFrm.commandData.Length; j++)
            {
                if (_mycommandFrm.commandData[j] >= index)
                {
                    if (_mycommandFrm.commandData[j] > 200 && _mycommandFrm.commandData[j] < 300)
                    {
                        _mycommandFrm.commandData[j] -= 1;
                    }
                }
            }
            // The shifted values are saved before commands are rewritten, and the keys are
            // reloaded last so the command form shows the final state.
            _mycommandFrm.SaveFile(CmdSaveType.CmdSave);

            _myXml.ReadCommands(strCmdFile);
            for (int i = 0; i < _myXml.CommandsNum; i++)
            {
                if (deletetext == _myXml.liCommandText[i])
                {
                    _myXml.DeleteCommand(strCmdFile, deletetext);
                }
            }


            _mycommandFrm.LoadKeys(strCmdFile);
        }
        private void btnSure_Click(object sender, EventArgs e)
        {
            // The count read before any write is the value passed to ReceveExData when a new text
            // is added.
            int nNum = _myXml.ReadTexts(_mycommandFrm.m_sSeltCogDir);
            // Create mode needs a non-blank name and non-empty content; edit mode needs a selected
            // item and non-empty content.
            if (((rbtnNew.Checked) && (this.TextName.Text.Trim().Length > 0) && (TextCommand.Text.Length > 0))
                || ((rbtnEdit.Checked) && (this.comboText.SelectedIndex >= 0) && (TextCommand.Text.Length > 0)))
            {

                if (AllowCount())
                {
                    if (rbtnNew.Checked)
                    {
                        // TraversalTexts sets isSameText when the typed name already exists; the
                        // new text is written only if it does not.
                        _myXml.TraversalTexts(ExConfigXMLDir, TextName.Text);
                        if (!_myXml.isSameText)
                        {
                            _myXml.WriteText(ExConfigXMLDir, TextName.Text, TextCommand.Text);
                            _mycommandeditFrm.ReceveExData(1, nNum); //flag ture means some textdata has been added
                        }
                        else
                        {
                            // On OK the dialog switches to edit mode and loads the existing text
                            // with that name; on Cancel only the name box is cleared; either way
                            // the dialog stays open.
                            string sametxt=this.TextName.Text;
                            settextMsgBox = new QQMessageBox(FrmMain.FrmMy.liCurrentLan[146], "", QQMessageBoxIcon.Question, QQMessageBoxButtons.OKCancel);
                            settextMsgBox.ShowDialog();
                            if (settextMsgBox.DialogResult == DialogResult.OK)
                            {
                                // Checking edit mode unchecks rbtnNew, so its handler first
                                // selects item 0; the lines below then replace that with the
                                // duplicate's text and its combo index.
                                rbtnEdit.Checked = true; //change to edit
                                TextCommand.Text = string.Empty;
                                TextCommand.Text = _myXml.SelectText(ExConfigXMLDir, sametxt);
                                for (int i = 0; i < comboText.Items.Count; i++)
                                {
                                    if (sametxt == this.comboText.GetItemText(this.comboText.Items[i]))
                                    {
                                        this.comboText.SelectedIndex = i;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                TextName.Clear();
                            }
                            return;
                        }

                    }
                    else
                    {
                        // Writes to the file only when the content differs from what is stored,
                        // but the edit form is notified with the selected index either way.
                        if ((TextCommand.Text != _myXml.SelectText(ExConfigXMLDir, this.comboText.SelectedItem.ToString())))
                        {
                            _myXml.EditText(ExConfigXMLDir, this.comboText.SelectedItem.ToString(), TextCommand.Text);
                            _mycommandeditFrm.ReceveExData(1, this.comboText.SelectedIndex);
                        }
                        else
                        {
                            _mycommandeditFrm.ReceveExData(1, this.comboText.SelectedIndex);
                        }
                    }
                }
                else
                {
                    settextMsgBox = new QQMessageBox(FrmMain.FrmMy.liCurrentLan[147], "", QQMessageBoxIcon.Warning, QQMessageBoxButtons.OK);
                    settextMsgBox.ShowDialog();
                    return;
                }

            }
            else
            {
                settextMsgBox = new QQMessageBox(FrmMain.FrmMy.liCurrentLan[141], "", QQMessageBoxIcon.Warning, QQMessageBoxButtons.OK);
                settextMsgBox.ShowDialog();
                return;
            }
            // Reached only after a successful save; every error path returns earlier and leaves
            // the dialog open.
            this.Close();

        }
        /// <summary>
        /// Also handles the Cancel button; with no texts stored, -1 is sent to the edit form before
        /// closing.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            if (m_ntextsnum == 0)
            {
                _mycommandeditFrm.ReceveExData(1, -1);
            }
            Close();
        }

        private void SetTextForm_MouseDown(object sender, MouseEventArgs e)
        {
            // The form has no border or title bar, so mouse presses on its background are passed
            // with the window handle to _myCommon.MoveForm.
            _myCommon.MoveForm(this.Handle);
        }


        private void SetImage()
        {
            this.BackgroundImage = global::OBTAFEN.Properties.Resources.HookForm;
        }
        /// <summary>
        /// Labels and buttons use the given size, while the name, content and combo controls are
        /// fixed at 10 points.
        /// </summary>
        private void SetFont(float fontSize, string fontName)
        {
            this.Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.rbtnNew.Font = new Font(fontName, fontSize, FontStyle.Bold);
            this.rbtnEdit.Font = new Font(fontName, fontSize, FontStyle.Bold);
            this.btnClear.Font = new Font(fontName, fontSize, FontStyle.Bold);
            this.btnDelete.Font = new Font(fontName, fontSize, FontStyle.Bold);
            this.btnCancel.Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));

            this.TextName.Font = new Font(fontName, 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.TextCommand.Font = new Font(fontName, 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.comboText.Font = new Font(fontName, 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.labAttention.Font = new Font(fontName, fontSize, FontStyle.Bold);

        }
        private void SetLanguage()
        {

            this.rbtnNew.Text = FrmMain.FrmMy.liCurrentLan[88];
            this.rbtnEdit.Text = FrmMain.FrmMy.liCurrentLan[89];
            this.btnClear.Text = FrmMain.FrmMy.liCurrentLan[92];
            this.btnDelete.Text = FrmMain.FrmMy.liCurrentLan[93];
            // Starts the counter at 500, matching TextCommand's MaxLength.
            this.labAttention.Text = FrmMain.FrmMy.liCurrentLan[175] + "500" + FrmMain.FrmMy.liCurrentLan[176];

            SetFont(9, FrmMain.FrmMy.FontName);
            SetImage();        
                        
        }

        private void TextCommand_KeyPress(object sender, KeyPressEventArgs e)
        {
            // KeyChar 8 is Backspace; it makes the content box editable again when it is
            // read-only.
            if(e.KeyChar==8)
            if (this.TextCommand.ReadOnly)
            {
                this.TextCommand.ReadOnly = false;
            }
        }
    }
}
