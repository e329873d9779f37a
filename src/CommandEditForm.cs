/*
 * Lets the user choose one command for a single key and turns that choice into an integer code
 * plus a display name. On Load the form reads the config directory from the owner CommandForm
 * (_mycommandFrm, which must be set before showing), fills four fixed lists from the language
 * table and three lists read from XML, then selects the entry that matches the incoming code. The
 * seven SelectedIndexChanged handlers keep at most one list selected. OK encodes that selection
 * (mouse +0, extra +20, media +40, hotkey +60, hook +100, text +200, open +300) and hands it back
 * to the owner. The More buttons open child editors, which call ReceveExData to reload their list.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Security.Cryptography;
using System.Windows.Forms;
using OBTAFEN;
using KangCtrl;


namespace OBTAFEN
{
    public partial class CommandEditForm : Form
    {
        #region ****************** 自定义属性 ******************
        /// <summary>
        /// Reader for the hook, text and open lists; each Read* call refills its counts and name
        /// lists from ExConfigXMLDir.
        /// </summary>
        XmlRW _myXml = new XmlRW();
        /// <summary>
        /// Used only to hand the window handle to MoveForm when the form or a label is pressed.
        /// </summary>
        Common _myCommon = new Common();
        /// <summary>
        /// Owner form that supplies the config directory and saved codes and receives the result;
        /// it is read in Load and OK without a null check, so it must be assigned before the form
        /// is shown.
        /// </summary>
        public CommandForm _mycommandFrm
        {
            get;
            set;
        }
        /// <summary>
        /// Command code for the key: it comes in through the constructor, is decoded by
        /// InitSelectIndex, and is rewritten by SaveData from the current selection.
        /// </summary>
        public int data = 0;
        /// <summary>
        /// Index of the key being edited; it is passed to ReveData and used to look up commandData
        /// when a child editor returns with no selection.
        /// </summary>
        public int keyTag = 0;
        public System.Collections.ArrayList krAll = new System.Collections.ArrayList();
        /// <summary>
        /// Set in Load from the owner; every ReadHooks, ReadTexts and ReadOpens call depends on it,
        /// so InitCombo must run after it is set.
        /// </summary>
        private string ExConfigXMLDir = string.Empty;
        /// <summary>
        /// Item counts from the last XML read; each one also tells whether the matching reloaded
        /// list may be given a selection.
        /// </summary>
        private int hooksnum = 0;
        private int textsnum = 0;
        private int opensnum = 0;
        /// <summary>
        /// Chooses the branch in btnSure_Click: 0 returns the result through ReveData, 1 and 3 add
        /// a command, 2 edits one; -1 is the default when the parameterless constructor is used.
        /// </summary>
        public int m_naddcommandmode = -1;
        /// <summary>
        /// Key record list, handed on to the hook editor and to ReveData.
        /// </summary>
        public System.Collections.ArrayList m_sKeyRecord = null;
        /// <summary>
        /// Display name that goes with data; it stays null if OK is pressed with nothing selected
        /// and no earlier value was set.
        /// </summary>
        public String _seleName;
        #endregion

        #region ****************** 自定义事件 ******************
        /// <summary>
        /// Used directly by the designer, and chained first by the four-argument constructor so
        /// controls exist before they are resized.
        /// </summary>
        public CommandEditForm()
        {
            InitializeComponent();
            SetFrmStyle();
        }
        ~CommandEditForm()
        { }
        /// <summary>
        /// 设置窗体属性
        /// </summary>
        public void SetFrmStyle()
        {
            // These styles, together with the composited extended style below, make the whole form
            // paint through a back buffer, which cuts flicker on the image background.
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
                // The flag is skipped in the designer so the design surface renders normally.
                if (!DesignMode)
                {
                    cp.ExStyle |= 0x02000000;       // Turn on WS_EX_COMPOSITED
                }
                return cp;
            }
        }
        /// <summary>
        /// Stores the key context; the combo contents and selection are not set here but in Load,
        /// after the config directory is known.
        /// </summary>
        public CommandEditForm(int kTag, int DataTem, System.Collections.ArrayList krAllInTem, int addcommandmode)
            : this()
        {
            keyTag = kTag;
            data = DataTem;
            m_sKeyRecord = krAllInTem;
            m_naddcommandmode = addcommandmode;
            // In the two modes listed in Common.addcommandmode[1] and [2] the More buttons are
            // hidden, and the three user-list combos are widened from 152 to 176 to fill the
            // 20-pixel button space beside them.
            if ((addcommandmode == Common.addcommandmode[1]) || (addcommandmode == Common.addcommandmode[2]))
            {
                HookBtn.Visible = false;
                TextBtn.Visible = false;
                OpenBtn.Visible = false;
                comboHook.Size = new System.Drawing.Size(176, 22);
                comboText.Size = new System.Drawing.Size(176, 22);
                comboOpen.Size = new System.Drawing.Size(176, 22);
            }
        }

        /// <summary>
        /// 初始化combobox
        /// </summary>
        private void InitCombo()
        {
            #region 初始化combobox
            // Fixed command lists come from the current language table, so their item order must
            // match the code offsets: mouse takes 11 entries, hotkey 10, extra 15, media 12.
            comboMouse.Items.AddRange(new object[] { FrmMain.FrmMy.liCurrentLan[47], FrmMain.FrmMy.liCurrentLan[48],FrmMain.FrmMy.liCurrentLan[49], 
                 FrmMain.FrmMy.liCurrentLan[50],FrmMain.FrmMy.liCurrentLan[51],FrmMain.FrmMy.liCurrentLan[52],FrmMain.FrmMy.liCurrentLan[53],
                 FrmMain.FrmMy.liCurrentLan[54],FrmMain.FrmMy.liCurrentLan[55],FrmMain.FrmMy.liCurrentLan[56],FrmMain.FrmMy.liCurrentLan[57]});
            // Drop-down heights grow with list length, for example 180 for the 11 mouse items and
            // 250 for the 15 extra items.
            comboMouse.DropDownHeight = 180;
            comboHotkey.Items.AddRange(new object[] {FrmMain.FrmMy.liCurrentLan[58], FrmMain.FrmMy.liCurrentLan[59],FrmMain.FrmMy.liCurrentLan[60], 
                 FrmMain.FrmMy.liCurrentLan[61],FrmMain.FrmMy.liCurrentLan[62],FrmMain.FrmMy.liCurrentLan[63],FrmMain.FrmMy.liCurrentLan[64],
                 FrmMain.FrmMy.liCurrentLan[65],FrmMain.FrmMy.liCurrentLan[66],FrmMain.FrmMy.liCurrentLan[67]});
            comboHotkey.DropDownHeight = 170;
            comboExOrder.Items.AddRange(new object[] { FrmMain.FrmMy.liCurrentLan[68], FrmMain.FrmMy.liCurrentLan[69],FrmMain.FrmMy.liCurrentLan[70], 
                 FrmMain.FrmMy.liCurrentLan[71],FrmMain.FrmMy.liCurrentLan[72],FrmMain.FrmMy.liCurrentLan[73],FrmMain.FrmMy.liCurrentLan[74], 
                 FrmMain.FrmMy.liCurrentLan[177],FrmMain.FrmMy.liCurrentLan[178],FrmMain.FrmMy.liCurrentLan[179], FrmMain.FrmMy.liCurrentLan[186], 
                 FrmMain.FrmMy.liCurrentLan[187],FrmMain.FrmMy.liCurrentLan[188],FrmMain.FrmMy.liCurrentLan[189], FrmMain.FrmMy.liCurrentLan[190]});
            comboExOrder.DropDownHeight = 250;
            comboMedia.Items.AddRange(new object[] { FrmMain.FrmMy.liCurrentLan[75], FrmMain.FrmMy.liCurrentLan[76],FrmMain.FrmMy.liCurrentLan[77], 
                 FrmMain.FrmMy.liCurrentLan[78],FrmMain.FrmMy.liCurrentLan[79],FrmMain.FrmMy.liCurrentLan[80],FrmMain.FrmMy.liCurrentLan[81],
                FrmMain.FrmMy.liCurrentLan[181], FrmMain.FrmMy.liCurrentLan[182], FrmMain.FrmMy.liCurrentLan[183], FrmMain.FrmMy.liCurrentLan[184], FrmMain.FrmMy.liCurrentLan[185]});
            comboMedia.DropDownHeight = 210;

            // Clears each user list before filling it from the XML so that repeated calls do not
            // add duplicate names.
            comboHook.Items.Clear();
            _myXml.ReadHooks(ExConfigXMLDir);
            hooksnum = _myXml.HooksNum;
            // When a count is zero the list stays empty, and any code that points into it cannot
            // be selected later.
            if (hooksnum > 0)
            {
                for (int i = 0; i < hooksnum; i++)
                {
                    comboHook.Items.Add(_myXml.liHookName[i]);
                }
            }

            comboText.Items.Clear();
            _myXml.ReadTexts(ExConfigXMLDir);
            textsnum = _myXml.TextsNum;
            if (textsnum > 0)
            {
                for (int i = 0; i < textsnum; i++)
                {
                    comboText.Items.Add(_myXml.liTextName[i]);
                }
            }
            comboOpen.Items.Clear();
            _myXml.ReadOpens(ExConfigXMLDir);
            opensnum = _myXml.OpensNum;
            if (opensnum > 0)
            {
                for (int i = 0; i < opensnum; i++)
                {
                    comboOpen.Items.Add(_myXml.liOpenName[i]);
                }
            }
            #endregion
        }

        /// <summary>
        /// 初始化下拉框的选择项
        /// </summary>
        private void InitSelectIndex()
        {
            // Each range maps to one combo by subtracting the same offset that SaveData adds; for
            // example, a code of 205 saved from text entry 5 comes back as comboText index 5 if it
            // falls in the limit[6] to limit[7] range. There is no branch for limit[4] to
            // limit[5], and a code outside every branch leaves all selections as they are.
            if ((data >= Common.limit[0]) && (data < Common.limit[1]))
            {
                // The computed index must exist among the items loaded by InitCombo, or the
                // WinForms setter throws; that is why InitCombo runs first.
                comboMouse.SelectedIndex = data;
                comboHotkey.SelectedIndex = -1; comboExOrder.SelectedIndex = -1;
                comboMedia.SelectedIndex = -1; comboHook.SelectedIndex = -1;
                comboOpen.SelectedIndex = -1; comboText.SelectedIndex = -1;
            }
            if ((data >= Common.limit[1]) && (data < Common.limit[2]))
            {
                comboMouse.SelectedIndex = -1;
                comboHotkey.SelectedIndex = -1; comboExOrder.SelectedIndex = data - 20;
                comboMedia.SelectedIndex = -1; comboHook.SelectedIndex = -1;
                comboOpen.SelectedIndex = -1; comboText.SelectedIndex = -1;
            }
            if ((data >= Common.limit[2]) && (data < Common.limit[3]))
            {
                comboMouse.SelectedIndex = -1;
                comboHotkey.SelectedIndex = -1; comboExOrder.SelectedIndex = -1;
                comboMedia.SelectedIndex = data - 40; comboHook.SelectedIndex = -1;
                comboOpen.SelectedIndex = -1; comboText.SelectedIndex = -1;
            }
            if ((data >= Common.limit[3]) && (data < Common.limit[4]))
            {
                comboMouse.SelectedIndex = -1;
                comboHotkey.SelectedIndex = data - 60; comboExOrder.SelectedIndex = -1;
                comboMedia.SelectedIndex = -1; comboHook.SelectedIndex = -1;
                comboOpen.SelectedIndex = -1; comboText.SelectedIndex = -1;
            }
            // Setting an index here raises that combo's SelectedIndexChanged, which clears the
            // other six lists again; that has no effect because they are already set to -1.
            if ((data >= Common.limit[5]) && (data < Common.limit[6]))
            {
                comboMouse.SelectedIndex = -1;
                comboHotkey.SelectedIndex = -1; comboExOrder.SelectedIndex = -1;
                comboMedia.SelectedIndex = -1; comboHook.SelectedIndex = data - 100;
                comboOpen.SelectedIndex = -1; comboText.SelectedIndex = -1;
            }
            if ((data >= Common.limit[6]) && (data < Common.limit[7]))
            {
                comboMouse.SelectedIndex = -1;
                comboHotkey.SelectedIndex = -1; comboExOrder.SelectedIndex = -1;
                comboMedia.SelectedIndex = -1; comboHook.SelectedIndex = -1;
                comboText.SelectedIndex = data - 200;
                comboOpen.SelectedIndex = -1;
            }
            if ((data >= Common.limit[7]) && (data < Common.limit[8]))
            {
                comboMouse.SelectedIndex = -1;
                comboHotkey.SelectedIndex = -1;
                comboExOrder.SelectedIndex = -1;
                comboMedia.SelectedIndex = -1; comboHook.SelectedIndex = -1;
                comboText.SelectedIndex = -1;
                comboOpen.SelectedIndex = data - 300;
            }
        }
        #endregion

        #region ****************** 按钮事件 ******************

        /// <summary>
        /// The order matters: language and fonts first, then the window region from the current
        /// skin image, then the config directory, then the lists, and only then the selection that
        /// indexes into them.
        /// </summary>
        private void CommandEditForm_Load(object sender, EventArgs e)
        {
            SetLanguage();

            // Shapes the window from a bitmap of the skin image, giving the borderless form a
            // non-rectangular outline.
            BitmapRegion.CreateControlRegion(this, new Bitmap(FrmMain.FrmMy.CurCommandEditImg));

            ExConfigXMLDir = _mycommandFrm.m_sSeltCogDir;

            InitCombo();
            InitSelectIndex();
            // Leaves the form slightly see-through after setup.
            Opacity = .96;
        }

        /// <summary>
        /// Turns whichever combo is selected into a code and a name. The checks run in a fixed
        /// order and the last match wins, but the change handlers leave only one list selected. If
        /// none is selected, data and _seleName keep their earlier values.
        /// </summary>
        private void SaveData()
        {
            if (comboMouse.SelectedIndex != -1)
            {
                data = comboMouse.SelectedIndex;
                _seleName = comboMouse.SelectedItem.ToString();
            }
            if (comboHotkey.SelectedIndex != -1)
            {
                data = comboHotkey.SelectedIndex + 60;
                _seleName = comboHotkey.SelectedItem.ToString();
            }
            if (comboExOrder.SelectedIndex != -1)
            {
                data = comboExOrder.SelectedIndex + 20;
                _seleName = comboExOrder.SelectedItem.ToString();
            }
            if (comboMedia.SelectedIndex != -1)
            {
                data = comboMedia.SelectedIndex + 40;
                _seleName = comboMedia.SelectedItem.ToString();
            }
            if (comboHook.SelectedIndex != -1)
            {
                // User lists get a language prefix on their name, for example hook item 2 gives
                // data 102 and the name liCurrentLan[82] followed by the item text.
                data = 100 + comboHook.SelectedIndex;
                _seleName = FrmMain.FrmMy.liCurrentLan[82] + comboHook.SelectedItem.ToString();
            }
            if (comboText.SelectedIndex != -1)
            {
                data = 200 + comboText.SelectedIndex;
                _seleName = FrmMain.FrmMy.liCurrentLan[83] + comboText.SelectedItem.ToString();
            }
            if (comboOpen.SelectedIndex != -1)
            {
                data = 300 + comboOpen.SelectedIndex;
                _seleName = FrmMain.FrmMy.liCurrentLan[84] + comboOpen.SelectedItem.ToString();
            }
        }
        /// <summary>
        /// 按钮的闭合事件
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            // Wired to both the corner close button and Cancel, so cancelling just closes and
            // leaves the owner unchanged.
            this.Close();
        }

        /// <summary>
        /// 确定按钮的事件，保存所选值
        /// </summary>
        private void btnSure_Click(object sender, EventArgs e)
        {
            // Only the add and edit modes set this; when it is false the method returns early, so
            // the dialog stays open and nothing is saved.
            bool bSaved=false;
            #region 确定事件
            // data and _seleName must be refreshed from the combos before any branch passes them
            // to the owner.
            SaveData();
            switch (m_naddcommandmode)
            {
                // Returns the choice for the key and record, saves, then closes. Execution carries
                // on after the break, so SaveFile below runs again.
                case 0:
                        _mycommandFrm.ReveData(keyTag, data, _seleName,m_sKeyRecord);
                        _mycommandFrm.SaveFile(CmdSaveType.CmdSave);
                        Close();
                    break;
                case 1:
                    {
                        // The owner decides whether the add succeeded; on failure the form stays
                        // open so the user can pick another command.
                        bSaved = _mycommandFrm.addCommand(data, _seleName);
                        if (bSaved)
                        {
                            Close();
                        }
                        else
                        {
                            return;
                        }
                    }
                    break;
                // Edit mode replaces an existing command with the current selection through the
                // owner.
                case 2:
                    {
                        bSaved = _mycommandFrm.editCommand(data, _seleName);
                        if (bSaved)
                        {
                            Close();
                        }
                        else
                        {
                            return;
                        }
                    }
                    break;
                // Mode 3 follows the same add path as mode 1.
                case 3:
                    {
                        bSaved = _mycommandFrm.addCommand(data, _seleName);
                        if (bSaved)
                        {
                            Close();
                        }
                        else
                        {
                            return;
                        }
                    }
                    break;

            }
                // Reached after mode 0, after a successful add or edit, and for any mode value
                // outside 0 to 3, which only saves.
                _mycommandFrm.SaveFile(CmdSaveType.CmdSave);
            
            #endregion
        }

        /// <summary>
        /// Each of the seven handlers enforces a single choice: picking an item clears the other
        /// six lists and repaints them.
        /// </summary>
        private void comboMouse_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The guard matters because the handlers call each other: clearing a list raises its
            // own event with -1, which returns at once instead of clearing the list just picked.
            if (comboMouse.SelectedIndex != (-1))
            {
                comboHotkey.SelectedIndex = -1; comboHotkey.Invalidate();
                comboExOrder.SelectedIndex = -1; comboExOrder.Invalidate();
                comboMedia.SelectedIndex = -1; comboMedia.Invalidate();
                comboHook.SelectedIndex = -1; comboHook.Invalidate();
                comboText.SelectedIndex = -1; comboText.Invalidate();
                comboOpen.SelectedIndex = -1; comboOpen.Invalidate();
            }
        }

        private void comboHotkey_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboHotkey.SelectedIndex != (-1))
            {
                comboMouse.SelectedIndex = -1; comboMouse.Invalidate();
                comboExOrder.SelectedIndex = -1; comboExOrder.Invalidate();
                comboMedia.SelectedIndex = -1; comboMedia.Invalidate();
                comboHook.SelectedIndex = -1; comboHook.Invalidate();
                comboText.SelectedIndex = -1; comboText.Invalidate();
                comboOpen.SelectedIndex = -1; comboOpen.Invalidate();
            }
        }

        private void comboExOrder_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboExOrder.SelectedIndex != (-1))
            {
                comboMouse.SelectedIndex = -1; comboMouse.Invalidate();
                comboHotkey.SelectedIndex = -1; comboHotkey.Invalidate();
                comboMedia.SelectedIndex = -1; comboMedia.Invalidate();
                comboHook.SelectedIndex = -1; comboHook.Invalidate();
                comboText.SelectedIndex = -1; comboText.Invalidate();
                comboOpen.SelectedIndex = -1; comboOpen.Invalidate();
            }
        }

        private void comboMedia_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboMedia.SelectedIndex != (-1))
            {
                comboMouse.SelectedIndex = -1; comboMouse.Invalidate();
                comboHotkey.SelectedIndex = -1; comboHotkey.Invalidate();
                comboExOrder.SelectedIndex = -1; comboExOrder.Invalidate();
                comboHook.SelectedIndex = -1; comboHook.Invalidate();
                comboText.SelectedIndex = -1; comboText.Invalidate();
                comboOpen.SelectedIndex = -1; comboOpen.Invalidate();
            }
        }

        private void comboHook_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboHook.SelectedIndex != (-1))
            {
                comboMouse.SelectedIndex = -1; comboMouse.Invalidate();
                comboHotkey.SelectedIndex = -1; comboHotkey.Invalidate();
                comboExOrder.SelectedIndex = -1; comboExOrder.Invalidate();
                comboMedia.SelectedIndex = -1; comboMedia.Invalidate();
                comboText.SelectedIndex = -1; comboText.Invalidate();
                comboOpen.SelectedIndex = -1; comboOpen.Invalidate();
            }
        }
        private void comboText_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (comboText.SelectedIndex != (-1))
            {
                comboMouse.SelectedIndex = -1; comboMouse.Invalidate();
                comboHotkey.SelectedIndex = -1; comboHotkey.Invalidate();
                comboExOrder.SelectedIndex = -1; comboExOrder.Invalidate();
                comboMedia.SelectedIndex = -1; comboMedia.Invalidate();
                comboHook.SelectedIndex = -1; comboHook.Invalidate();
                comboOpen.SelectedIndex = -1; comboOpen.Invalidate();
            }
        }
        private void comboOpen_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboOpen.SelectedIndex != (-1))
            {
                comboMouse.SelectedIndex = -1; comboMouse.Invalidate();
                comboHotkey.SelectedIndex = -1; comboHotkey.Invalidate();
                comboExOrder.SelectedIndex = -1; comboExOrder.Invalidate();
                comboMedia.SelectedIndex = -1; comboMedia.Invalidate();
                comboHook.SelectedIndex = -1; comboHook.Invalidate();
                comboText.SelectedIndex = -1; comboText.Invalidate();
            }
        }

        /// <summary>
        /// more按钮事件，调转相应的窗体
        /// </summary>
        private void MoreBtn_Click(object sender, EventArgs e)
        {
            // The sender is always one of the three More buttons; their designer Tag strings "0",
            // "1" and "2" pick hook, text or open.
            ControlExs.ControlExs.ImageButtonEx moreAsButton = (ControlExs.ControlExs.ImageButtonEx)sender;
            int num = Convert.ToInt16(moreAsButton.Tag);
            switch (num)
            {
                //hook的窗体
                case 0:
                    {
                        // Each child editor gets a link back to this form and to the owner, so it
                        // can call ReceveExData and read the same config before ShowDialog
                        // returns.
                        sethookFrm = new OBTAFEN.MainChildForms.SetHookForm(m_sKeyRecord);
                        sethookFrm._mycommandeditFrm = this;
                        sethookFrm._mycommandFrm = this._mycommandFrm;
                        // Modal, so the list reload that the child triggers is finished before
                        // this handler returns.
                        sethookFrm.ShowDialog();
                    }
                    break;
                //text的窗体
                case 1:
                    {
                        settextFrm = new OBTAFEN.MainChildForms.SetTextForm();
                        settextFrm._mycommandeditFrm = this;
                        settextFrm._mycommandFrm = this._mycommandFrm;
                        settextFrm.ShowDialog();
                    }
                    break;
                //open的窗体
                case 2:
                    {
                        setopenFrm = new OBTAFEN.MainChildForms.SetOpenForm();
                        setopenFrm._mycommandeditFrm = this;
                        setopenFrm._mycommandFrm = this._mycommandFrm;
                        setopenFrm.ShowDialog();
                    }
                    break;
            }
        }

        //设置子窗体
        public OBTAFEN.MainChildForms.SetHookForm sethookFrm;
        public OBTAFEN.MainChildForms.SetTextForm settextFrm;
        public OBTAFEN.MainChildForms.SetOpenForm setopenFrm;
        #endregion

        /// <summary>
        /// 接受hook text open 设置窗口关闭后刷新更多页面的combo
        /// </summary>
        /// <param name="ExType"></param>
        public void ReceveExData(int ExType,int selectindex)
        {
            // ExType uses the same 0, 1, 2 numbering as the More button tags. Only the matching
            // list is read again from the XML, which picks up names the child editor added or
            // removed.
            switch (ExType)
            {
                //hook
                case 0:
                    {
                        comboHook.Items.Clear();
                        _myXml.ReadHooks(ExConfigXMLDir);
                        hooksnum = _myXml.HooksNum;
                        if (hooksnum > 0)
                        {
                            for (int i = 0; i < hooksnum; i++)
                            {
                                comboHook.Items.Add(_myXml.liHookName[i]);
                            }
                            // Applied only when the reloaded list has items, and it must be a
                            // valid index or -1; a valid index also clears the other lists through
                            // the change handler.
                            comboHook.SelectedIndex = selectindex;
                        }
                    }
                    break;
                //text
                case 1:
                    {
                        comboText.Items.Clear();
                        _myXml.ReadTexts(ExConfigXMLDir);
                        textsnum = _myXml.TextsNum;
                        if (textsnum > 0)
                        {
                            for (int i = 0; i < textsnum; i++)
                            {
                                comboText.Items.Add(_myXml.liTextName[i]);
                            }
                            comboText.SelectedIndex = selectindex;
                        }
                    }
                    break;
                //open
                case 2:
                    {
                        comboOpen.Items.Clear();
                        _myXml.ReadOpens(ExConfigXMLDir);
                        opensnum = _myXml.OpensNum;
                        if (opensnum > 0)
                        {
                            for (int i = 0; i < opensnum; i++)
                            {
                                comboOpen.Items.Add(_myXml.liOpenName[i]);
                            }
                            comboOpen.SelectedIndex = selectindex;
                        }
                    }
                    break;
            }
            if (selectindex == -1)
            {
                // After a delete, or a close with none left, the button's current code is shown
                // again in the reloaded lists, so OK saves it unless the user picks another entry.
                data = _mycommandFrm.commandData[keyTag];
                // Runs after the list reload, so an index decoded from the saved code points into
                // the refreshed items.
                InitSelectIndex();
            }
        }

        /// <summary>
        /// The form and all seven labels are wired to this handler, so pressing on any of them
        /// passes the window handle to MoveForm.
        /// </summary>
        private void CommandEditForm_MouseDown(object sender, MouseEventArgs e)
        {
            _myCommon.MoveForm(this.Handle);
        }
        #region ****************** 公共事件 ******************
        private void SetImage()
        {
            BackgroundImage = FrmMain.FrmMy.CurCommandEditImg;
        }

        private void SetFont(float fontSize, string fontName)
        {
            // The form font is set first; the labels get the same face and size in bold, while the
            // combos and the two text buttons stay regular.
            Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            labEditName.Font = new Font(fontName, fontSize, FontStyle.Bold);
            labMouse.Font = new Font(fontName, fontSize, FontStyle.Bold);
            labHotkey.Font = new Font(fontName, fontSize, FontStyle.Bold);
            labExOrder.Font = new Font(fontName, fontSize, FontStyle.Bold);
            labMedia.Font = new Font(fontName, fontSize, FontStyle.Bold);
            labHook.Font = new Font(fontName, fontSize, FontStyle.Bold);
            labOpen.Font = new Font(fontName, fontSize, FontStyle.Bold);
            labText.Font = new Font(fontName, fontSize, FontStyle.Bold);
            comboMouse.Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            comboHotkey.Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            comboExOrder.Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            comboMedia.Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            comboHook.Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            comboOpen.Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            comboText.Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            btnSure.Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            btnCancel.Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
        }

        /// <summary>
        /// Label captions are taken from the language table and replace the designer text; SetFont
        /// and SetImage are then applied with fixed size 9 and the current skin.
        /// </summary>
        private void SetLanguage()
        {
            labMouse.Text = FrmMain.FrmMy.liCurrentLan[39];
            labHotkey.Text = FrmMain.FrmMy.liCurrentLan[40];
            labExOrder.Text = FrmMain.FrmMy.liCurrentLan[41];
            labMedia.Text = FrmMain.FrmMy.liCurrentLan[42];
            labHook.Text = FrmMain.FrmMy.liCurrentLan[43];
            labOpen.Text = FrmMain.FrmMy.liCurrentLan[44];
            labText.Text = FrmMain.FrmMy.liCurrentLan[45];
            labEditName.Text = FrmMain.FrmMy.liCurrentLan[191];
            SetFont(9, FrmMain.FrmMy.FontName);
            SetImage();
        }
        #endregion

    }
}
