/*
 * Drives the Command tab of a started FrmMain by calling its private handlers through Harness,
 * queuing an answer for the command editor before the click that opens it. Each test checks both
 * the button text from liCurrentLan and the stored codes, either in commandData or read back from
 * the profile with XmlRW. In the codes used here, a command's label sits two entries below its
 * code in the language list: 60 shows lan[58], 61 lan[59], 62 lan[60] and 63 lan[61].
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ControlExs;
using KangCtrl;
using Xunit;

namespace OBTAFEN.Tests
{
    /// <summary>
    /// Assigning commands to middle, G1 and G2, and the command list, through the Command tab's
    /// handlers and the command editor.
    /// </summary>
    public class CommandTests
    {
        /// <summary>
        /// Must be called before the action that opens the editor, because Harness.Answer only
        /// registers the handler. The handler picks the given item of the named combo and confirms.
        /// It closes the form only if confirming left it visible, so the editor never stays open
        /// for the next step.
        /// </summary>
        internal static void ChooseInEditor(string combo, int index)
        {
            Harness.Answer<CommandEditForm>(f =>
            {
                Harness.Field<MyComboBox>(f, combo).SelectedIndex = index;
                Harness.Click(f, "btnSure_Click");
                if (f.Visible)
                {
                    f.Close();
                }
            });
        }

        /// <summary>
        /// Reads the profile's key list back from disk. Entry 2 of the space-separated codes
        /// belongs to the middle button: in the shortcut test, binding key 0 to 63 gives "0 1 63 6
        /// 7 4 5".
        /// </summary>
        private static string[] Keys(FrmMain frm)
        {
            XmlRW xml = new XmlRW();
            xml.ReadKeys(frm.commandFrm.m_sSeltCogDir);
            return xml.liKeyCode.Split(' ');
        }

        [Fact]
        public void AButtonTakesTheChosenCommandAndRestoreAndCancelPutItBack()
        {
            FrmMain frm = Harness.Start();
            CommandForm cmd = frm.commandFrm;
            string[] lan = frm.liCurrentLan.ToArray();
            Harness.AnswerMessages(DialogResult.OK);
            ImageButton middle = Harness.Field<ImageButton>(cmd, "btnMiddle");
            ImageButton g2 = Harness.Field<ImageButton>(cmd, "btnG2");

            // Item 1 of the hotkey combo is code 61, so the middle button shows lan[59] and the
            // saved key list holds "61" without any apply. The tray restore item then gives back
            // code 2 and lan[49].
            ChooseInEditor("comboHotkey", 1);
            Harness.Call(cmd, "btnCommon_MouseDown", middle, ProfileTests.Left);
            Assert.Equal(lan[59], middle.Text);
            Assert.Equal("61", Keys(frm)[2]);
            Harness.Click(cmd, "toolStripRestoreItem_Click");
            Assert.Equal(lan[49], middle.Text);
            Assert.Equal(2, cmd.commandData[0]);

            ChooseInEditor("comboHotkey", 1);
            Harness.Call(cmd, "btnCommon_MouseDown", g2, ProfileTests.Left);
            // picRestore_Click resets all three buttons, so the expected defaults are 2, 4 and 5
            // for middle, G1 and G2.
            Harness.Click(frm, "picRestore_Click");
            Assert.Equal(new[] { 2, 4, 5 }, new[] { cmd.commandData[0], cmd.commandData[1], cmd.commandData[2] });
            Assert.Equal(lan[52], g2.Text);

            ChooseInEditor("comboHotkey", 1);
            Harness.Call(cmd, "btnCommon_MouseDown", g2, ProfileTests.Left);
            // Cancel throws away the unapplied choice, and G2 keeps code 5.
            Harness.Click(frm, "picCancel_Click");
            Assert.Equal(5, cmd.commandData[2]);
            Assert.Equal(lan[52], g2.Text);

            ChooseInEditor("comboHotkey", 1);
            Harness.Call(cmd, "btnCommon_MouseDown", g2, ProfileTests.Left);
            // After an apply, cancel falls back to the applied code 61 rather than to the default
            // 5.
            Harness.Click(frm, "picApply_Click");
            ChooseInEditor("comboHotkey", 2);
            Harness.Call(cmd, "btnCommon_MouseDown", g2, ProfileTests.Left);
            Harness.Click(frm, "picCancel_Click");
            Assert.Equal(61, cmd.commandData[2]);
            Assert.Equal(lan[59], g2.Text);
            Harness.Stop(frm);
        }

        [Fact]
        public void CommandsAreAddedDraggedEditedAndDeleted()
        {
            FrmMain frm = Harness.Start();
            Harness.Click(frm, "MainIcon_DoubleClick");
            Harness.Pump(200);
            CommandForm cmd = frm.commandFrm;
            string[] lan = frm.liCurrentLan.ToArray();
            Harness.AnswerMessages(DialogResult.OK);
            XmlRW xml = new XmlRW();

            // Adding code 60 twice leaves one command and shows lan[123] once, so the list refuses
            // a duplicate.
            ChooseInEditor("comboHotkey", 0);
            Harness.Click(cmd, "btnAddCommand_Click");
            ChooseInEditor("comboHotkey", 0);
            Harness.Click(cmd, "btnAddCommand_Click");
            Assert.Equal(new[] { lan[123] }, Harness.Messages);
            Assert.Equal(1, xml.ReadCommands(cmd.m_sSeltCogDir));
            Assert.Equal("60", xml.liCommandData[0]);

            ImageButton command = (ImageButton)cmd.panelCommandName.Controls[0];
            ImageButton g1 = Harness.Field<ImageButton>(cmd, "btnG1");
            // A drag here is the mouse-down, a move of 200 pixels in x, the real cursor placed
            // over the centre of G1 with a pump, and then the mouse-up. G1 then takes code 60 and
            // its label lan[58].
            Harness.Call(cmd, "imageButton_MouseDown", command, ProfileTests.Left);
            Harness.Call(cmd, "imageButton_MouseMove", command, new MouseEventArgs(MouseButtons.Left, 0, 200, 5, 0));
            Cursor.Position = g1.PointToScreen(new Point(g1.Width / 2, g1.Height / 2));
            Harness.Pump(100);
            Harness.Call(cmd, "imageButton_MouseUp", command, ProfileTests.Left);
            Assert.Equal(60, cmd.commandData[1]);
            Assert.Equal(lan[58], g1.Text);

            // Each menu click below follows a right-button press on the command. Editing with
            // combo item 1 rewrites both the stored code "61" and the stored text lan[59].
            MouseEventArgs right = new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0);
            Harness.Call(cmd, "imageButton_MouseDown", command, right);
            ChooseInEditor("comboHotkey", 1);
            Harness.Click(cmd, "ToolStripEditCommand_Click");
            xml.ReadCommands(cmd.m_sSeltCogDir);
            Assert.Equal(new[] { "61", lan[59] }, new[] { xml.liCommandData[0], xml.liCommandText[0] });

            Harness.Call(cmd, "imageButton_MouseDown", command, right);
            // Deleting the only command empties both the saved list and the panel.
            Harness.Click(cmd, "ToolStripDelCommand_Click");
            Assert.Equal(0, xml.ReadCommands(cmd.m_sSeltCogDir));
            Assert.Empty(cmd.panelCommandName.Controls);

            cmd.addCommand(62, lan[60]);
            cmd.addCommand(63, lan[61]);
            // btnDelAll_Click removes the two commands added directly with addCommand, both from
            // disk and from the panel.
            Harness.Click(cmd, "btnDelAll_Click");
            Assert.Equal(0, xml.ReadCommands(cmd.m_sSeltCogDir));
            Assert.Empty(cmd.panelCommandName.Controls);
            Harness.Stop(frm);
        }
    }
}
