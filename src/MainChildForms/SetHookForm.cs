/*
 * Records keystrokes into named macros, saves, edits and deletes them in an XML config through
 * XmlRW, and keeps CommandForm's command data in step. Load takes the config directory from
 * _mycommandFrm and fills the macro list. Start installs a hook through Common, and
 * KeyboardHookProc appends a KeyRecord to hkKeyRecordList and a token to both hooktext and txtList
 * for each recorded key. OK serializes those records, writes them and reports the macro index to
 * _mycommandeditFrm through ReceveExData. Delete removes the macro, shifts command data and
 * reloads the list. The start button's text doubles as the recording flag, and _mycommandFrm and
 * _mycommandeditFrm must be assigned before the form loads or any button is clicked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CRD.WinUI;
using ControlExs;
using HIDClass;
using OBTAFEN.Properties;
using KangCtrl;
namespace OBTAFEN.MainChildForms
{
    public class SetHookForm : Form
    {
        /// <summary>
        /// Reused for every prompt; each handler reads its DialogResult right after ShowDialog
        /// returns.
        /// </summary>
        public QQMessageBox sethookMsgBox;
        /// <summary>
        /// Keeps the results of the last Read* call (HooksNum, liHookName, liKeyName, CommandsNum),
        /// so each loop over those lists follows the matching Read call.
        /// </summary>
        private XmlRW _myXml = new XmlRW();
        private Common _myCommon = new Common();
        private ArrayList _adKeyRecordList;
        /// <summary>
        /// The initializer builds one instance when the type is first used; the ArrayList
        /// constructor then repoints this field at the newest form.
        /// </summary>
        public static SetHookForm SetHookParam = new SetHookForm();  
        /// <summary>
        /// Read in Load, Delete and OK without a null check, so the caller assigns it before
        /// showing the form.
        /// </summary>
        public CommandForm _mycommandFrm{get;set;}
        public CommandEditForm _mycommandeditFrm{get;set;}    
        /// <summary>
        /// Copied from _mycommandFrm.m_sSeltCogDir in Load; every XmlRW call for macros uses this
        /// path.
        /// </summary>
        private string ExConfigXMLDir = string.Empty;
        /// <summary>
        /// Set only by InitHooksList, so it is refreshed after Load and after a delete, but not
        /// after OK saves a new macro.
        /// </summary>
        private int m_nhooksnum = 0;
        private int keyCode = -1;//上一次录入按键的KeyCode
        private bool isKeyPress = false;//按键是否处于按下状态
        /// <summary>
        /// Cleared only when recording starts; OK serializes exactly these records, at most ROW of
        /// them.
        /// </summary>
        public ArrayList hkKeyRecordList = new ArrayList();
        /// <summary>
        /// keyPre holds the time of the previous recorded press; keyNow is the time of the current
        /// one, and their difference becomes the delay.
        /// </summary>
        private DateTime keyPre = DateTime.Now;
        private DateTime keyNow = DateTime.Now;
        public bool chkSleep = false;
        private int[] SpecialKeyArr = new int[]{91,92,160,161,162,163,164,165};
        private List<int> SpecialKey = new List<int>();
        /// <summary>
        /// One space-separated string of "↓name" and "◎Nms" tokens, matching txtList line for line;
        /// it is passed to WriteHook and EditHook.
        /// </summary>
        private string hooktext = string.Empty;
        /// <summary>
        /// True until the first recorded press of a session, so that press starts the delay clock
        /// instead of measuring from an old keyPre.
        /// </summary>
        private bool isFirstPress = true;
        /// <summary>
        /// Maximum number of key presses stored per macro; later presses are ignored.
        /// </summary>
        private const int ROW = 8;
        private int Temp = ROW;
        private System.ComponentModel.IContainer components = null;
        public SetHookForm()
        {
            // Controls must exist before SetFrmStyle and before the ArrayList constructor body
            // runs.
            InitializeComponent();
            SetFrmStyle();
        }
        ~SetHookForm()
        {            
        }

        public void SetFrmStyle()
        {
            // Custom painting with double buffering, repainting on resize and in WM_PAINT only,
            // together with DoubleBuffered set in InitializeComponent.
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        }
 
        /// <summary>
        /// Outside the designer, one extended window style bit is added to the creation parameters
        /// of every instance.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                if (!DesignMode)
                {
                    cp.ExStyle |= 0x02000000;
                }
                return cp;
            }
        }

        /// <summary>
        /// Chains to the default constructor, then records the passed list and copies SpecialKeyArr
        /// into SpecialKey, so each instance gets its own list of the codes the switch labels as
        /// Win, Shift, Ctrl and Alt.
        /// </summary>
        public SetHookForm(ArrayList krAllInTem) : this ()
        {
            SetHookParam = this;
            this._adKeyRecordList = krAllInTem;
            foreach(int keytemp in SpecialKeyArr)
            {
                SpecialKey.Add(keytemp);
            }
        }

        /// <summary>
        /// Rebuilds the combo from the XML file. With at least one macro the first is selected,
        /// which loads its text only when edit mode is on. With none, the form is forced into
        /// create mode and edit mode is disabled.
        /// </summary>
        private void InitHooksList() 
        {
            comboHook.Items.Clear();                                                                                             
            _myXml.ReadHooks(ExConfigXMLDir);
            this.m_nhooksnum = _myXml.HooksNum;
            if (this.m_nhooksnum > 0)
            {
                for (int i = 0; i < this.m_nhooksnum; i++)
                {
                    comboHook.Items.Add(_myXml.liHookName[i]);
                }
                comboHook.SelectedIndex = 0;
            }
            else
            {
                this.rbtnNew.Checked = true;
                this.rbtnEdit.Enabled = false;
            }
        }

        /// <summary>
        /// Order matters: SetLanguage sets the start button to entry 90, which the click handlers
        /// compare against, and the config directory must be read before InitHooksList uses it.
        /// </summary>
        private void SetHookForm_Load(object sender, EventArgs e)
        {
            this.txtList.ReadOnly = true;
            SetLanguage();
            // Shapes the window region from the current skin bitmap; the form has no border.
            BitmapRegion.CreateControlRegion(this,new Bitmap(FrmMain.FrmMy.CurHookFormImg));
            ExConfigXMLDir=this._mycommandFrm.m_sSeltCogDir;
            InitHooksList();
            this.Opacity = 0.96;
        }
        //创建映射
        private void rbtnNew_CheckedChanged(object sender, EventArgs e)
        {
            // Only rbtnNew has a CheckedChanged handler, so it runs both when create mode is
            // chosen and when edit mode takes its place.
            if (this.rbtnNew.Checked)
            {
                this.rbtnNew.Checked = true;
                this.rbtnEdit.Checked = false;
                // In create mode the name box replaces the combo at the same spot, and no macro is
                // selected.
                this.comboHook.SelectedIndex = -1;
                this.HookName.Visible = true;
                this.comboHook.Visible = false;
                this.btnDelete.Visible = false;               
                this.txtList.Clear();
            }
            else
            {
                this.rbtnNew.Checked = false;
                this.rbtnEdit.Checked = true;
                this.HookName.Visible = false;
                this.comboHook.Visible = true;
                this.btnDelete.Visible = true;                
                if(this.m_nhooksnum>0)
                {
                    // Going from -1 to 0 raises comboHook_SelectedIndexChanged, which already
                    // loads the text because rbtnEdit is checked. If the index was already 0, no
                    // event fires, and the empty-box check below loads it instead without adding a
                    // second copy.
                    this.comboHook.SelectedIndex = 0;
                    if (this.txtList.TextLength <= 0)
                    {
                        string keytemp = this.comboHook.SelectedItem.ToString();
                        // The stored macro text is split on single spaces and shown one token per
                        // line, so "↓A ◎120ms ↓B" becomes three lines.
                        string[] strKeyValue = _myXml.SelectHook(ExConfigXMLDir,keytemp).Split(' ');
                        for (int i = 0; i < strKeyValue.Length; i++)
                        {
                            this.txtList.Text += strKeyValue[i] + "\r\n";
                        }
                    }
                } 
            }           
        }
        //编辑映射:读取
        private void comboHook_SelectedIndexChanged(object sender, EventArgs e)
        {
            string keytemp = string.Empty;
            // Ignored in create mode and when there are no macros, so clearing the combo or
            // selecting -1 does not touch txtList.
            if (this.rbtnEdit.Checked && this.m_nhooksnum>0 )
            {                
                this.txtList.Clear();                
                keytemp = this.comboHook.SelectedItem.ToString();
                string[] strKeyValue = _myXml.SelectHook(ExConfigXMLDir,keytemp).Split(' ');
                for (int i = 0; i < strKeyValue.Length; i++)
                {
                    this.txtList.Text += strKeyValue[i] + "\r\n";
                }      
            }
        }
        //删除映射
        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (this.rbtnEdit.Checked)
            {
               // The prompt is built from language entries 137 and 82 plus the selected name.
               string hooktemp = FrmMain.FrmMy.liCurrentLan[137]//" Are you sure you want to delete the macro "
                               + FrmMain.FrmMy.liCurrentLan[82]//"宏"
                               + this.comboHook.SelectedItem.ToString() + "?";
                               
                sethookMsgBox = new QQMessageBox(hooktemp, "",QQMessageBoxIcon.Question, QQMessageBoxButtons.OKCancel);
                sethookMsgBox.ShowDialog();                    
                if (sethookMsgBox.DialogResult == DialogResult.OK) { 
                   // The order below matters: DeleteHook and UpdateCmdData read the combo's
                   // selected item and index before InitHooksList rebuilds the combo.
                   _myXml.DeleteHook(ExConfigXMLDir,this.comboHook.SelectedItem.ToString());                                      
                   // Macros are referenced in command data as 100 plus their position, so the
                   // selected macro at position 2 is passed as 102.
                   DeleteHook(FrmMain.FrmMy.liCurrentLan[82] + this.comboHook.SelectedItem.ToString(),this.comboHook.SelectedIndex + 100);
                   UpdateCmdData(this.comboHook); 
                   this.txtList.Clear();
                   InitHooksList();
                   // The edit form receives -1 after every delete.
                   _mycommandeditFrm.ReceveExData(0,-1);
                    // With no macros left, OK keeps the form open in create mode; Cancel closes
                    // it.
                    if (m_nhooksnum == 0)
                    {
                        sethookMsgBox = new QQMessageBox(FrmMain.FrmMy.liCurrentLan[138]//"There are currently no available macro lists"
                                                         ,"",QQMessageBoxIcon.Question, QQMessageBoxButtons.OKCancel);
                         sethookMsgBox.ShowDialog();
                         if(sethookMsgBox.DialogResult==DialogResult.OK){                         
                             return;
                         }
                        this.Close();     
                    }
                }
            }
        }

        /// <summary>
        /// The deleted item is removed from the combo first, then each remaining item is
        /// rewritten with its position as the new index.
        /// </summary>
        public void UpdateCmdData(ComboBox cb)
        {
          // The caller passes comboHook, so the removal and the loop below work on the same items.
          string configDir = this._mycommandFrm.m_sSeltCogDir;
           comboHook.Items.Remove(comboHook.SelectedItem.ToString());
          for (int i = 0; i < cb.Items.Count; i++)
          {           
             // Each remaining item is written back at its new position i with the language prefix
             // (entry 82) and the same base of 100 used in DeleteHook.
             _myXml.modifyCmdData(i, FrmMain.FrmMy.liCurrentLan[82] + cb.Items[i].ToString(), configDir, 100);
          }
           // The command panel is emptied and then reloaded from the same config directory.
           _mycommandFrm.panelCommandName.Controls.Clear();            
           _mycommandFrm.LoadCmd(_mycommandFrm.m_sSeltCogDir);
        }
        /// <summary>
        /// Restores every key whose assigned name equals the prefixed macro name, closes the gap in
        /// commandData, saves, deletes matching commands and reloads the keys.
        /// </summary>
        private void DeleteHook(string deletehook,int index)
        {
            string configDir = _mycommandFrm.m_sSeltCogDir;
            _myXml.ReadKeys(configDir);
            for (int j = 0; j < _myXml.liKeyName.Count; j++)
            {
                if (deletehook == _myXml.liKeyName[j])
                {
                    _mycommandFrm.RestoreInitKey(j);
                }                
            }  
            for (int t = 0; t < _mycommandFrm.commandData.Length; t++)
            {                
                // Only values from index up to 199 move down by one. Deleting index 102 turns 104
                // into 103, while 101 and 200 stay the same.
                if (_mycommandFrm.commandData[t] >= index && _mycommandFrm.commandData[t] < 200)
                {
                    _mycommandFrm.commandData[t]-=1;
                }
            }
            // Saved before ReadCommands so the command file is re-read after the shifted data is
            // written.
            _mycommandFrm.SaveFile(CmdSaveType.CmdSave);     
           
            _myXml.ReadCommands(configDir);
            for (int i = 0; i < _myXml.CommandsNum; i++)
            {               
                if (deletehook == _myXml.liCommandText[i])
                {                    
                    _myXml.DeleteCommand(configDir,deletehook);
                }                   
            }
            // Runs after the XML changes so the key list reflects the deleted macro.
            _mycommandFrm.LoadKeys(configDir);            
        }
        //开始按键
        private void btnStartStop_Click(object sender, EventArgs e)
        {
            // The button text serves as the state: entry 90 means idle and entry 91 means
            // recording. Any other text matches neither branch and the click does nothing.
            if (this.btnStartStop.Text == FrmMain.FrmMy.liCurrentLan[90])
            {
                this.txtList.ReadOnly=false;
                this.btnStartStop.Text = FrmMain.FrmMy.liCurrentLan[91];
                this.txtList.Focus();
                this.txtList.Clear();
                this.hooktext=string.Empty;
                this.hkKeyRecordList.Clear();
                // Any hook left from an earlier session is removed first, so only one callback is
                // installed.
                _myCommon.UnInsertHook();
                _myCommon.InsertHook(new Common.HookProc(KeyboardHookProc));             
                // The next recorded press starts the delay clock again.
                isFirstPress = true;
            }
            else
            if (this.btnStartStop.Text == FrmMain.FrmMy.liCurrentLan[91])
            {
                this.txtList.ReadOnly=true;
                _myCommon.UnInsertHook();
                this.btnStartStop.Text = FrmMain.FrmMy.liCurrentLan[90];
                this.btnStartStop.Enabled = true;
                // Setting keyCode to -1 lets the next session's first key-down pass the repeat
                // check even if isKeyPress was left true.
                keyCode = -1;
                isFirstPress = true;
            }           
        } 
    
        /// <summary>
        /// Runs for each keyboard message while recording. Key-downs are filtered for auto-repeat,
        /// remapped for some keypad codes and appended until ROW records exist. It returns 1 for
        /// every message, whether or not a key was recorded.
        /// </summary>
        private int KeyboardHookProc(int nCode, int wParam, IntPtr lParam)
        {
            KeyRecord kr = new KeyRecord();
            Common.KeyMSG kbh = (Common.KeyMSG)Marshal.PtrToStructure(lParam, typeof(Common.KeyMSG));//获取结构的信息，第二个参数为要获取的类型
            if (wParam == Common.WM_KEYDOWN || wParam == Common.WM_SYSKEYDOWN)//低级 ，KeyDown
            {
                // isKeyPress stays set until the last recorded key is released, so its auto-repeat
                // key-down messages are ignored and each physical press is recorded once, while
                // another key pressed meanwhile, as in a combination, is recorded too.
                if (!isKeyPress || kbh.vkCode != keyCode)//单按key事件被触发
                {
                    // Set before the ROW check, so it is also set by presses that are no longer
                    // stored.
                    isKeyPress = true;
                    kr.vCode = kbh.vkCode;
                    kr.vKName = ((Keys)kbh.vkCode).ToString();
                    kr.downUp = true;
                    kr.extKey = false;
                    //如果是特定的键盘码
                    switch (kbh.vkCode)
                    {
                        // An Enter with flags exactly 1 is stored as code 130 with "NumPad"
                        // prefixed to its name; any other flags value keeps code 13.
                        case 13://Enter
                            if (kbh.flags == 1)//0x01表示扩展键
                            {
                                kr.vCode = 130;//NumPad Enter
                                kr.vKName = "NumPad" + ((Keys)kbh.vkCode).ToString();
                            }
                            break;
                       // When flags is exactly 0, the navigation keys here are stored as numeric
                       // keypad codes: Insert as 96 (NumPad0) and Home as 103 (NumPad7), each
                       // named through the Keys enum. Any nonzero flags keeps the original code.
                       case 45://INSERT                            
                            if (kbh.flags== 0) 
                            {
                                kr.vCode = 96;//0
                                kr.vKName = ((Keys)kr.vCode).ToString();
                            }
                            break;
                        case 36://HOME 
                            if (kbh.flags == 0) 
                            {
                                kr.vCode = 103;//7
                                kr.vKName = ((Keys)kr.vCode).ToString();
                            }
                            break;                        
                        case 33://PAGEUP ,9
                            if (kbh.flags == 0)
                            {
                                kr.vCode = 105;//9
                                kr.vKName = ((Keys)kr.vCode).ToString();
                            }
                            break;
                        case 46://DELETE:
                            if (kbh.flags == 0)
                            {
                                kr.vCode = 110;//decimal
                                kr.vKName = ((Keys)kr.vCode).ToString();
                            }
                            break;
                        case 35://END:
                            if (kbh.flags == 0)
                            {
                                kr.vCode = 97;//1
                                kr.vKName = ((Keys)kr.vCode).ToString();
                            }
                            break;
                        case 34://PAGEDOWN
                            if (kbh.flags == 0)
                            {
                                kr.vCode = 99;//3
                                kr.vKName = ((Keys)kr.vCode).ToString();
                            }
                            break;                        
                        case 38://UP:↑
                            if (kbh.flags == 0) 
                            {
                                kr.vCode = 104;//8 
                                kr.vKName = ((Keys)kr.vCode).ToString();
                            }
                            break;
                        case 37://LEFT:←
                            if (kbh.flags == 0) 
                            {
                                kr.vCode = 100;//4
                                kr.vKName = ((Keys)kr.vCode).ToString();
                            }
                            break;
                        case 40://DOWN:↓
                             if (kbh.flags == 0) 
                            {
                                kr.vCode = 98;//2
                                kr.vKName = ((Keys)kr.vCode).ToString();
                            }
                            break;
                        case 39://RIGHT:→
                            if (kbh.flags == 0) 
                            {
                                kr.vCode = 102;//6
                                kr.vKName = ((Keys)kr.vCode).ToString();
                            }
                            break;
                        // Code 12 is always stored as 101 (NumPad5), whatever the flags.
                        case 12://D5
                            kr.vCode = 101;//5
                            kr.vKName = ((Keys)kr.vCode).ToString();
                            break;
                        // Modifier keys keep their own code and name, so each left or right
                        // variant is recorded as pressed.
                        case 91://Left win
                        case 92://Right win
                        case 160://Left Shift
                        case 161://Right Shift
                        case 162://Left Ctrl
                        case 163://Right Ctrl
                        case 164://Left Alt
                        case 165://Right Alt
                            break;
                        default:
                            break;
                    }
                    //最多录入8个按键
                    if (hkKeyRecordList.Count  < ROW)                      
                    {
                        // With the delay box checked, the time since the previous recorded press
                        // is stored on this record and shown as a "◎Nms" line before the key.
                        if (this.chkDelay.Checked)
                        {
                            if (isFirstPress)
                            {
                                isFirstPress = false;
                                keyPre = DateTime.Now;
                            }
                            keyNow = DateTime.Now;
                            // On the first press both times are read back to back. If they are
                            // equal, no delay token is written; otherwise a delay of a few ms or
                            // 0ms is written.
                            if (keyPre != keyNow)
                            {
                                long ts = keyNow.Ticks - keyPre.Ticks;
                                // Ticks are 100 ns, so a gap of 2,500,000 ticks gives 250 ms;
                                // integer division drops the remainder.
                                kr.sleeptime = Convert.ToInt32(ts / 10000);//1ms = 10,000 ticks
                                hooktext += "◎" + kr.sleeptime.ToString() + "ms ";
                                this.txtList.Text += "◎" + kr.sleeptime.ToString() + "ms\r\n";
                            }
                            keyPre = DateTime.Now;
                        }

						// keyCode is updated only for recorded presses; the next key-down and
						// key-up compare with it.
						keyCode = kbh.vkCode;
                        // Each token ends with a space in hooktext and a line break in txtList, so
                        // both stay in the same order.
                        hooktext += "↓" + kr.vKName + " ";
                        this.txtList.Text += "↓" + kr.vKName + "\r\n";
                        hkKeyRecordList.Add(kr);//每次按键都要记录
                    }
                    
                }
                
            }
            
            // Key-up is never recorded; the last recorded key's key-up only rearms it. Each saved
            // entry has downUp true.
            if ((wParam == Common.WM_KEYUP || wParam == Common.WM_SYSKEYUP) && kbh.vkCode == keyCode)//低级，KeyUp
            {
                // Releasing any other key leaves the flag set.
                isKeyPress = false;
            }
            // No further hook is called from here.
            return 1;
        }        
        //清除
        private void btnClear_Click(object sender, EventArgs e)
        {
            // The hook is removed even if it was not recording. The text, delay clock and repeat
            // state are reset, but hkKeyRecordList keeps its records until the next Start.
            _myCommon.UnInsertHook();
            this.txtList.Clear();
            isFirstPress = true;
            hooktext=string.Empty;
            keyCode = -1;
            if (this.btnStartStop.Text == FrmMain.FrmMy.liCurrentLan[91])
            {
                this.btnStartStop.Text = FrmMain.FrmMy.liCurrentLan[90];
                this.btnStartStop.Enabled = true;              
            }
        }
        //确认
        private void btnSure_Click(object sender, EventArgs e)
        {
            // The value ReadHooks returns before anything is written is what the edit form
            // receives as the new macro's index.
            int retHookNew = this._myXml.ReadHooks(_mycommandFrm.m_sSeltCogDir);
            _myCommon.UnInsertHook();
            String[] hookTemp = new string[5];
            string hkList = string.Empty;
            ArrayList alHook = new ArrayList();
            // Create mode needs a non-blank name and recorded text; edit mode needs a selected
            // macro and text. Otherwise entry 141 is shown and the form stays open.
            if ((this.rbtnNew.Checked && this.HookName.Text.Trim().Length > 0 && this.txtList.Text.Length > 0)
                || (this.rbtnEdit.Checked && this.comboHook.SelectedIndex >= 0 && this.txtList.Text.Length > 0))
            {               
                // The number of saved macros must stay below the range limit[6] minus limit[5]
                // for a new one; editing adds none, so it is allowed when the store is full.
                if (this.rbtnEdit.Checked || m_nhooksnum < (Common.limit[6] - Common.limit[5]))
                {
                    // Saving also ends a recording, so the button returns to its idle text.
                    if (this.btnStartStop.Text == FrmMain.FrmMy.liCurrentLan[91])
                    {
                        this.btnStartStop.Text = FrmMain.FrmMy.liCurrentLan[90];
                        this.btnStartStop.Enabled = true;                        
                    }
                    
                    if (this.rbtnNew.Checked)//new
                    {
                        // Sets isSameHook when the name already exists; only a new name is
                        // written.
                        _myXml.TraversalHooks(ExConfigXMLDir,this.HookName.Text);
                        if (!_myXml.isSameHook)//名字不重复则新建映射
                        {                            
                            // Each record becomes "downUp extKey sleeptime vCode name"; for
                            // example, A pressed after a 250 ms pause gives "True False 250 65 A".
                            foreach (object obj in hkKeyRecordList)
                            {
                                KeyRecord kr = (KeyRecord)obj;
                                hookTemp[0] = kr.downUp.ToString();
                                hookTemp[1] = kr.extKey.ToString();
                                hookTemp[2] = kr.sleeptime.ToString();
                                hookTemp[3] = kr.vCode.ToString();
                                hookTemp[4] = kr.vKName;
                                hkList = hookTemp[0] + " " + hookTemp[1] + " " + hookTemp[2] + " " + hookTemp[3] + " " + hookTemp[4];
                                alHook.Add(hkList);
                            }
                            _myXml.WriteHook(ExConfigXMLDir, this.HookName.Text, hooktext, alHook);
                            
                            _mycommandeditFrm.ReceveExData(0,retHookNew);//返回新添加的的映射index
                        }
                        else//相同名字弹框
                        {
                            string strName = HookName.Text;
                            sethookMsgBox = new QQMessageBox(FrmMain.FrmMy.liCurrentLan[139],
                                                            "", QQMessageBoxIcon.Question, QQMessageBoxButtons.OKCancel);
                            sethookMsgBox.ShowDialog();
                            // OK switches to edit mode and selects the existing macro of that
                            // name, loading its text; Cancel clears the name so another can be
                            // typed. Both return without closing.
                            if (sethookMsgBox.DialogResult == DialogResult.OK)
                            {
                                this.rbtnEdit.Checked = true;
                                this.txtList.Text = string.Empty;
                                string strHookname = _myXml.SelectHook(ExConfigXMLDir, strName);
                                string[] strHooknameArr = strHookname.Split(' ');
                                for (int i = 0; i < strHooknameArr.Length; i++)
                                {
                                    this.txtList.Text += strHooknameArr[i] + "\r\n";
                                }
                                for (int j = 0; j < comboHook.Items.Count; j++)
                                {
                                    if (strName == comboHook.GetItemText(comboHook.Items[j]))
                                    {
                                        comboHook.SelectedIndex = j;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                this.HookName.Clear();
                            }
                            return;
                        }                      
                    }
                    else//edit
                    {
						// The stored text is rebuilt the way txtList is filled on load, so an
						// unchanged box compares equal and nothing is written.
						string hk = _myXml.SelectHook(ExConfigXMLDir,this.comboHook.SelectedItem.ToString());
                        hkList = string.Empty;
                        string[] strHkArr = hk.Split(' ');
                        for (int i = 0; i < strHkArr.Length; i++)
                        {                            
                            hkList += strHkArr[i] + "\r\n";
                        }                                                
                      // Any difference saves the current records and hooktext, even when the box
                      // was changed only by typing.
                      if (this.txtList.Text != hkList)                      
                        {                            
                            foreach (object obj in hkKeyRecordList)
                            {
                                KeyRecord kr = (KeyRecord)obj;
                                hookTemp[0] = kr.downUp.ToString();
                                hookTemp[1] = kr.extKey.ToString();
                                hookTemp[2] = kr.sleeptime.ToString(); 
                                hookTemp[3] = kr.vCode.ToString();
                                hookTemp[4] = kr.vKName;
                                hkList = hookTemp[0] + " " + hookTemp[1] + " " + hookTemp[2] + " " + hookTemp[3] + " " + hookTemp[4];
                                alHook.Add(hkList);
                            }
                            _myXml.EditHook(ExConfigXMLDir, this.comboHook.SelectedItem.ToString(), hooktext, alHook);         
                            _mycommandeditFrm.ReceveExData(0,this.comboHook.SelectedIndex);
                        }
                        else//无编辑退出                        
                        {
                            // The edit form gets the selected index whether or not anything was
                            // saved.
                            _mycommandeditFrm.ReceveExData(0,this.comboHook.SelectedIndex);
                        }                       
                    }
                }
                else
                {
                    // Reached only in create mode when the limit is met: a warning is shown, the
                    // form switches to edit mode on the first macro, and it stays open.
                    sethookMsgBox = new QQMessageBox( FrmMain.FrmMy.liCurrentLan[140],//"The amount of macro is limited"
                                                     "", QQMessageBoxIcon.Warning, QQMessageBoxButtons.OK);
                    sethookMsgBox.ShowDialog();
                    this.rbtnEdit.Checked = true;
                    // Switching to edit mode fires the change handler, which may already have
                    // loaded the text, so the box is emptied before it is loaded below.
                    this.comboHook.SelectedIndex = 0;
                    this.txtList.Clear();
                    string keytemp = _myXml.SelectHook(ExConfigXMLDir,this.comboHook.SelectedItem.ToString());
                    string[] strKeyValue = keytemp.Split(' ');
                    for (int i = 0; i < strKeyValue.Length; i++)
                    {
                        this.txtList.Text += strKeyValue[i] + "\r\n";
                    }
                   return;
                }
            }
            else
            {
                sethookMsgBox = new QQMessageBox(FrmMain.FrmMy.liCurrentLan[141],//"Does not meet the requirements of the loop macro"
                                                "", QQMessageBoxIcon.Warning, QQMessageBoxButtons.OK);
                sethookMsgBox.ShowDialog();                
                return;
            }            
                // Reached only after a successful save or an unchanged edit; every error path
                // returns earlier.
                this.Close();
        }
        //退出
        private void btnClose_Click(object sender, EventArgs e)
        {
            // Cancel and the close button share this handler; the hook is removed before the form
            // closes.
            _myCommon.UnInsertHook();
            if (this.btnStartStop.Text == FrmMain.FrmMy.liCurrentLan[91])
            {
                this.btnStartStop.Text = FrmMain.FrmMy.liCurrentLan[90];
                this.btnStartStop.Enabled = true;                
            }
            // With no macros stored, the edit form receives -1, as after deleting the last one.
            if (m_nhooksnum == 0)
            {
                _mycommandeditFrm.ReceveExData(0,-1);
            }            
            this.Close();     
        }

        //窗体
        private void SetHookForm_MouseDown(object sender, MouseEventArgs e)
        {
            // The form has no border, so the window handle is passed to Common.MoveForm on each
            // mouse press over its background.
            this._myCommon.MoveForm(Handle);
        }
        //设置皮肤
        private void SetImage()
        {
            this.BackgroundImage = FrmMain.FrmMy.CurHookFormImg;            
        }
        //设置字体
        private void SetFont(float fontSize, string fontName)
        {
            // Labels and buttons use the given size, while the name box, list, combo (10 pt) and
            // check box (8.5 pt) use fixed sizes.
            this.Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.rbtnNew.Font = new Font(fontName, fontSize, FontStyle.Bold);
            this.rbtnEdit.Font = new Font(fontName, fontSize, FontStyle.Bold);
            this.btnStartStop.Font = new Font(fontName, fontSize, FontStyle.Bold);
            this.btnClear.Font = new Font(fontName, fontSize, FontStyle.Bold);
            this.btnDelete.Font = new Font(fontName, fontSize, FontStyle.Bold);
            this.btnSure.Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.btnCancel.Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.HookName.Font = new Font(fontName, 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.txtList.Font = new Font(fontName, 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.comboHook.Font = new Font(fontName, 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.chkDelay.Font = new Font(fontName, 8.5f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            // Overrides the designer position of the name box on every language change.
            HookName.Location = new Point(27, 67);
        }
        //设置语言
        private void SetLanguage()
        {
            // Entries 90 and 91 are the start and stop labels that btnStartStop_Click compares
            // against.
            this.rbtnNew.Text = FrmMain.FrmMy.liCurrentLan[88];
            this.rbtnEdit.Text = FrmMain.FrmMy.liCurrentLan[89];
            this.btnStartStop.Text = FrmMain.FrmMy.liCurrentLan[90];
            this.btnClear.Text = FrmMain.FrmMy.liCurrentLan[92];
            this.btnDelete.Text = FrmMain.FrmMy.liCurrentLan[93];
            this.chkDelay.Text = FrmMain.FrmMy.liCurrentLan[180];//"keep delay";
            SetFont(9.0F,FrmMain.FrmMy.FontName);
            SetImage();
        }

        private void SetHookForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close path, including the Close calls in the OK, Delete and Cancel
            // handlers, so no hook outlives the form.
            _myCommon.UnInsertHook();
        }

        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// HookName and comboHook share one location and only one is visible at a time. btnCancel
        /// and btnClose share one click handler, and only rbtnNew has a CheckedChanged handler.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetHookForm));
            this.txtList = new ControlExs.TextEx();
            this.HookName = new ControlExs.TextEx();
            this.chkDelay = new ControlExs.QQCheckBox();
            this.btnClear = new ControlExs.ImageButton();
            this.btnClose = new ControlExs.ImageButton();
            this.btnStartStop = new ControlExs.ImageButton();
            this.btnDelete = new ControlExs.ImageButton();
            this.btnCancel = new ControlExs.ImageButton();
            this.btnSure = new ControlExs.ImageButton();
            this.rbtnEdit = new ControlExs.QQRadioButton();
            this.rbtnNew = new ControlExs.QQRadioButton();
            this.comboHook = new KangCtrl.MyComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.btnClear)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnClose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnStartStop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnDelete)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSure)).BeginInit();
            this.SuspendLayout();
            // 
            // txtList
            // 
            this.txtList.BackColor = Color.FromArgb(34, 34, 61);
            this.txtList.BorderStyle = BorderStyle.FixedSingle;
            this.txtList.ForeColor = Color.White;
            this.txtList.Location = new Point(25, 97);
            this.txtList.Multiline = true;
            this.txtList.Name = "txtList";
            this.txtList.ScrollBars = ScrollBars.Vertical;
            this.txtList.Size = new Size(215, 112);
            this.txtList.TabIndex = 79;
            // 
            // HookName
            // 
            this.HookName.BackColor = Color.FromArgb(34, 34, 61);
            this.HookName.BorderStyle = BorderStyle.FixedSingle;
            this.HookName.ForeColor = Color.White;
            this.HookName.Location = new Point(23, 57);
            this.HookName.Name = "HookName";
            this.HookName.Size = new Size(134, 21);
            this.HookName.TabIndex = 78;
            // 
            // chkDelay
            // 
            this.chkDelay.BackColor = Color.Transparent;
            this.chkDelay.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.chkDelay.ForeColor = Color.White;
            this.chkDelay.Location = new Point(25, 209);
            this.chkDelay.Name = "chkDelay";
            this.chkDelay.Size = new Size(324, 24);
            this.chkDelay.TabIndex = 77;
            this.chkDelay.Text = "按时间延时";
            this.chkDelay.TextAlign = ContentAlignment.BottomLeft;
            this.chkDelay.UseVisualStyleBackColor = false;
            // 
            // btnClear
            // 
            this.btnClear.BackColor = Color.Transparent;
            this.btnClear.DialogResult = DialogResult.None;
            this.btnClear.DownImage = global::OBTAFEN.Properties.Resources.DefaultBtnend;
            this.btnClear.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.btnClear.HoverImage = global::OBTAFEN.Properties.Resources.DefaultBtning;
            this.btnClear.IsSmall = false;
            this.btnClear.Location = new Point(260, 118);
            this.btnClear.Name = "btnClear";
            this.btnClear.NormalImage = global::OBTAFEN.Properties.Resources.DefaultBtn;
            this.btnClear.Size = new Size(60, 20);
            this.btnClear.TabIndex = 76;
            this.btnClear.TabStop = false;
            this.btnClear.Text = "清除";
            this.btnClear.ToolTipText = null;
            this.btnClear.Click += new EventHandler(this.btnClear_Click);
            // 
            // btnClose
            // 
            this.btnClose.BackColor = Color.Transparent;
            this.btnClose.DialogResult = DialogResult.None;
            this.btnClose.DownImage = global::OBTAFEN.Properties.Resources.ConfigFormClosed;
            this.btnClose.HoverImage = global::OBTAFEN.Properties.Resources.ConfigFormClosing;
            this.btnClose.IsSmall = false;
            this.btnClose.Location = new Point(358, 24);
            this.btnClose.Name = "btnClose";
            this.btnClose.NormalImage = global::OBTAFEN.Properties.Resources.ConfigFormClose;
            this.btnClose.Size = new Size(10, 8);
            this.btnClose.SizeMode = PictureBoxSizeMode.AutoSize;
            this.btnClose.TabIndex = 75;
            this.btnClose.TabStop = false;
            this.btnClose.ToolTipText = null;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // btnStartStop
            // 
            this.btnStartStop.BackColor = Color.Transparent;
            this.btnStartStop.DialogResult = DialogResult.None;
            this.btnStartStop.DownImage = global::OBTAFEN.Properties.Resources.DefaultBtnend;
            this.btnStartStop.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.btnStartStop.HoverImage = global::OBTAFEN.Properties.Resources.DefaultBtning;
            this.btnStartStop.IsSmall = false;
            this.btnStartStop.Location = new Point(260, 92);
            this.btnStartStop.Name = "btnStartStop";
            this.btnStartStop.NormalImage = global::OBTAFEN.Properties.Resources.DefaultBtn;
            this.btnStartStop.Size = new Size(60, 20);
            this.btnStartStop.SizeMode = PictureBoxSizeMode.StretchImage;
            this.btnStartStop.TabIndex = 72;
            this.btnStartStop.TabStop = false;
            this.btnStartStop.Text = "开始";
            this.btnStartStop.ToolTipText = null;
            this.btnStartStop.Click += new EventHandler(this.btnStartStop_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.BackColor = Color.Transparent;
            this.btnDelete.DialogResult = DialogResult.None;
            this.btnDelete.DownImage = global::OBTAFEN.Properties.Resources.DefaultBtnend;
            this.btnDelete.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.btnDelete.HoverImage = global::OBTAFEN.Properties.Resources.DefaultBtning;
            this.btnDelete.IsSmall = false;
            this.btnDelete.Location = new Point(190, 59);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.NormalImage = global::OBTAFEN.Properties.Resources.DefaultBtn;
            this.btnDelete.Size = new Size(60, 20);
            this.btnDelete.TabIndex = 71;
            this.btnDelete.TabStop = false;
            this.btnDelete.Text = "删除";
            this.btnDelete.ToolTipText = null;
            this.btnDelete.Visible = false;
            this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = Color.Transparent;
            this.btnCancel.DialogResult = DialogResult.None;
            this.btnCancel.DownImage = global::OBTAFEN.Properties.Resources.CBtned;
            this.btnCancel.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.btnCancel.HoverImage = global::OBTAFEN.Properties.Resources.CBtning;
            this.btnCancel.IsSmall = false;
            this.btnCancel.Location = new Point(289, 232);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.NormalImage = global::OBTAFEN.Properties.Resources.CBtn;
            this.btnCancel.Size = new Size(83, 29);
            this.btnCancel.SizeMode = PictureBoxSizeMode.AutoSize;
            this.btnCancel.TabIndex = 70;
            this.btnCancel.TabStop = false;
            this.btnCancel.ToolTipText = null;
            this.btnCancel.Click += new EventHandler(this.btnClose_Click);
            // 
            // btnSure
            // 
            this.btnSure.BackColor = Color.Transparent;
            this.btnSure.DialogResult = DialogResult.None;
            this.btnSure.DownImage = global::OBTAFEN.Properties.Resources.okBtned;
            this.btnSure.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.btnSure.HoverImage = global::OBTAFEN.Properties.Resources.okBtning;
            this.btnSure.IsSmall = false;
            this.btnSure.Location = new Point(200, 232);
            this.btnSure.Name = "btnSure";
            this.btnSure.NormalImage = global::OBTAFEN.Properties.Resources.okBtn;
            this.btnSure.Size = new Size(83, 29);
            this.btnSure.SizeMode = PictureBoxSizeMode.AutoSize;
            this.btnSure.TabIndex = 69;
            this.btnSure.TabStop = false;
            this.btnSure.ToolTipText = null;
            this.btnSure.Click += new EventHandler(this.btnSure_Click);
            // 
            // rbtnEdit
            // 
            this.rbtnEdit.BackColor = Color.Transparent;
            this.rbtnEdit.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.rbtnEdit.ForeColor = Color.White;
            this.rbtnEdit.Location = new Point(137, 30);
            this.rbtnEdit.Name = "rbtnEdit";
            this.rbtnEdit.Size = new Size(101, 24);
            this.rbtnEdit.TabIndex = 4;
            this.rbtnEdit.TabStop = true;
            this.rbtnEdit.Text = "编辑";
            this.rbtnEdit.UseVisualStyleBackColor = false;
            // 
            // rbtnNew
            // 
            this.rbtnNew.BackColor = Color.Transparent;
            this.rbtnNew.Checked = true;
            this.rbtnNew.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.rbtnNew.ForeColor = Color.White;
            this.rbtnNew.Location = new Point(35, 30);
            this.rbtnNew.Name = "rbtnNew";
            this.rbtnNew.Size = new Size(93, 24);
            this.rbtnNew.TabIndex = 3;
            this.rbtnNew.TabStop = true;
            this.rbtnNew.Text = "创建";
            this.rbtnNew.UseVisualStyleBackColor = false;
            this.rbtnNew.CheckedChanged += new EventHandler(this.rbtnNew_CheckedChanged);
            // 
            // comboHook
            // 
            this.comboHook.BackColor = Color.FromArgb(34, 34, 61);
            this.comboHook.DrawMode = DrawMode.OwnerDrawFixed;
            this.comboHook.DropDownHeight = 180;
            this.comboHook.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboHook.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.comboHook.ForeColor = Color.White;
            this.comboHook.FormattingEnabled = true;
            this.comboHook.IntegralHeight = false;
            this.comboHook.Location = new Point(23, 57);
            this.comboHook.MaxDropDownItems = 10;
            this.comboHook.Name = "comboHook";
            this.comboHook.Size = new Size(160, 22);
            this.comboHook.TabIndex = 0;
            this.comboHook.Visible = false;
            this.comboHook.SelectedIndexChanged += new EventHandler(this.comboHook_SelectedIndexChanged);
            // 
            // SetHookForm
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(60, 60, 60);
            this.BackgroundImage = global::OBTAFEN.Properties.Resources.HookForm;
            this.BackgroundImageLayout = ImageLayout.None;
            this.ClientSize = new Size(386, 273);
            this.ControlBox = false;
            this.Controls.Add(this.txtList);
            this.Controls.Add(this.HookName);
            this.Controls.Add(this.chkDelay);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnStartStop);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSure);
            this.Controls.Add(this.rbtnEdit);
            this.Controls.Add(this.rbtnNew);
            this.Controls.Add(this.comboHook);
            this.DoubleBuffered = true;
            this.ForeColor = Color.White;
            this.FormBorderStyle = FormBorderStyle.None;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SetHookForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosing += new FormClosingEventHandler(this.SetHookForm_FormClosing);
            this.Load += new EventHandler(this.SetHookForm_Load);
            this.MouseDown += new MouseEventHandler(this.SetHookForm_MouseDown);
            ((System.ComponentModel.ISupportInitialize)(this.btnClear)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnClose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnStartStop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnDelete)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSure)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        		
		/// <summary>
		/// Controls created in InitializeComponent; Load, SetLanguage and the handlers change their
		/// text, fonts and visibility.
		/// </summary>
		private ImageButton btnStartStop;
		private ImageButton btnDelete;
		private ImageButton btnCancel;
		private ImageButton btnSure;
		private MyComboBox comboHook;
        private ControlExs.QQRadioButton rbtnEdit;
		private ControlExs.QQRadioButton rbtnNew;
		private ImageButton btnClear;
		private QQCheckBox chkDelay;
		private ImageButton btnClose;
		private TextEx HookName;
		private TextEx txtList;
	}
}
