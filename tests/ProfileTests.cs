/*
 * Drives the profile buttons of the Command tab by calling their private handlers directly on a
 * window started by Harness.Start. Each test registers Harness.AnswerMessages first, so every
 * message box is answered OK and its text is recorded in Harness.Messages. The tests then check
 * the outcome in three places: the on-screen icon slots, the profile files under m_sXmlFolderDir,
 * and the database read back through XmlRW. OpenAdd fills an add dialog the way a user would, and
 * the caller confirms it with btnSure_Click.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ControlExs;
using Xunit;

namespace OBTAFEN.Tests
{
    /// <summary>
    /// Adding, switching, editing and deleting profiles through the Command tab's own handlers.
    /// </summary>
    public class ProfileTests
    {
        /// <summary>
        /// A single left-button click at (5, 5), passed to configIcon_MouseDown as the click that
        /// selects a profile icon.
        /// </summary>
        internal static MouseEventArgs Left = new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0);

        /// <summary>
        /// Returns a shown but unconfirmed add dialog bound to cmd. Show lets the dialog's Load run
        /// before the name and program are filled in. With a program of "/usr/bin/sleep",
        /// m_sAppName becomes "sleep". With a null program, the path fields stay as Load left them.
        /// </summary>
        internal static AddConfigForm OpenAdd(CommandForm cmd, string name, string program)
        {
            AddConfigForm add = new AddConfigForm();
            add._mycommandFrm = cmd;
            add.Show();
            Harness.Field<TextEx>(add, "textBoxConfigName").Text = name;
            if (program != null)
            {
                // What btnOpen_Click does once the file dialog returns the program.
                add.GetType().GetField("m_sAppPath", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(add, program);
                add.GetType().GetField("m_sAppName", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(add, Path.GetFileNameWithoutExtension(program));
                Harness.Field<TextEx>(add, "textBoxConfigDir").Text = program;
            }
            return add;
        }

        [Fact]
        public void ProfilesCanBeAddedSwitchedEditedAndDeleted()
        {
            // Start with its default argument clears the profiles, database and log, so each test
            // begins from a first start with only Default.
            FrmMain frm = Harness.Start();
            CommandForm cmd = frm.commandFrm;
            // The message-box answer sits first in Harness's answer list and is never removed, so
            // later Answer<Form> handlers are not offered message boxes.
            Harness.AnswerMessages(DialogResult.OK);
            // Only the directory box is typed, so the program fields set by OpenAdd stay unset for
            // this profile.
            AddConfigForm add = OpenAdd(cmd, "Game", null);
            Harness.Field<TextEx>(add, "textBoxConfigDir").Text = "/usr/bin/sleep";
            Harness.Click(add, "btnSure_Click");
            Assert.Equal("Game", cmd.configOne.ToolTipText);
            Assert.True(File.Exists(Path.Combine(frm.m_sXmlFolderDir, "Game.xml")));
            Assert.Equal("Game", cmd.m_sSeltCogName);
            // Changes Game's first command entry; the switches below expect it to read 0 in Game
            // while Default keeps 2.
            cmd.ReveData(0, 0, "Left click", null);
            cmd.SaveFile(CmdSaveType.CmdSave);

            Harness.Call(cmd, "configIcon_MouseDown", Harness.Field<ImageButton>(cmd, "configZero"), Left);
            Assert.Equal("Default", cmd.m_sSeltCogName);
            Assert.Equal(2, cmd.commandData[0]);
            Harness.Call(cmd, "configIcon_MouseDown", cmd.configOne, Left);
            Assert.Equal(0, cmd.commandData[0]);
            cmd.SaveFile(CmdSaveType.CmdSave);

            // ToolStripEditConfig_Click shows the edit dialog modally, and the timer runs this
            // handler after the dialog appears. Inside it, btnOpen_Click's own file dialog is
            // answered by the Answer<Form> registered just before.
            Harness.Answer<EditConfigForm>(edit =>
            {
                Harness.AnswerFileDialog("/etc/hostname");
                Harness.Click(edit, "btnOpen_Click");
                Harness.Field<TextEx>(edit, "textBoxConfigName").Text = "Play";
                Harness.Click(edit, "btnSure_Click");
                edit.Close();
            });
            Harness.Click(cmd, "ToolStripEditConfig_Click");
            // Renaming replaces Game.xml with Play.xml. The database keeps Play selected, and
            // exactly one message, text 130 of the current language, was shown.
            Assert.False(File.Exists(Path.Combine(frm.m_sXmlFolderDir, "Game.xml")));
            Assert.Equal("Play", cmd.configOne.ToolTipText);
            XmlRW xml = new XmlRW();
            Assert.Equal("Play", xml.ReadDataBase(frm.m_sDataBaseFileDir));
            Assert.Equal(new[] { "Default", "Play" }, xml.liConfigName);
            Assert.Equal(new[] { frm.liCurrentLan[130] }, Harness.Messages);
            xml.ReadConfigDetail(Path.Combine(frm.m_sXmlFolderDir, "Play.xml"));
            // The stored program entry still holds the path typed when Game was added.
            Assert.Equal("/usr/bin/sleep", xml.liConfigDetail[(int)ConfigInfo.configNickname]);

            Harness.Call(cmd, "configIcon_MouseDown", cmd.configOne, Left);
            // Play must be selected first, because the delete acts on the selected profile;
            // afterwards Default is selected again and the slot's image is cleared.
            Harness.Click(cmd, "ToolStripDelConfig_Click");
            Assert.False(File.Exists(Path.Combine(frm.m_sXmlFolderDir, "Play.xml")));
            Assert.Equal("Default", xml.ReadDataBase(frm.m_sDataBaseFileDir));
            Assert.Equal(new[] { "Default" }, xml.liConfigName);
            Assert.Null(cmd.configOne.NormalImage);
            Harness.Stop(frm);
        }

        [Fact]
        public void AnAddedProfileOrACopyOfOneNotShownKeepsItsOwnKeysThroughApplyAndCancel()
        {
            FrmMain frm = Harness.Start();
            CommandForm cmd = frm.commandFrm;
            Harness.AnswerMessages(DialogResult.OK);
            // The number of command rows Default starts with, used to check the command panel and
            // Beta's file.
            int defaultCommands = cmd.panelCommandName.Controls.Count;
            Harness.Click(OpenAdd(cmd, "Alpha", "/usr/bin/sleep"), "btnSure_Click");
            cmd.ReveData(0, 0, "Left click", null);
            cmd.SaveFile(CmdSaveType.CmdSave);
            // With chkCopy set, Beta is made while Alpha is selected and Alpha's first entry is 0.
            AddConfigForm add = OpenAdd(cmd, "Beta", "/usr/bin/sleep");
            Harness.Field<QQCheckBox>(add, "chkCopy").Checked = true;
            Harness.Click(add, "btnSure_Click");
            // After Apply the first entry is expected to be 2, not Alpha's 0. Beta's file is
            // expected to hold the key code string "0 1 2 6 7 4 5" and Default's command count.
            Harness.Click(frm, "picApply_Click");
            Assert.Equal(2, cmd.commandData[0]);
            Assert.Equal(defaultCommands, cmd.panelCommandName.Controls.Count);
            XmlRW xml = new XmlRW();
            string beta = Path.Combine(frm.m_sXmlFolderDir, "Beta.xml");
            xml.ReadKeys(beta);
            Assert.Equal("0 1 2 6 7 4 5", xml.liKeyCode);
            xml.ReadCommands(beta);
            Assert.Equal(defaultCommands, xml.CommandsNum);

            Harness.Call(cmd, "configIcon_MouseDown", cmd.configOne, Left);
            // Alpha is selected before Gamma is added; Cancel must leave the first entry at 2
            // rather than bring back Alpha's 0.
            Harness.Click(OpenAdd(cmd, "Gamma", "/usr/bin/sleep"), "btnSure_Click");
            Harness.Click(frm, "picCancel_Click");
            Assert.Equal(2, cmd.commandData[0]);
            Harness.Stop(frm);
        }

        [Fact]
        public void AProfileAddedWithAProgramKeepsTheProgramsIcon()
        {
            FrmMain frm = Harness.Start();
            string bitmap = Path.Combine(frm.m_sDoubleClkFolderDir, "sleep.bmp");
            // Deleted first so that the bitmap's existence afterwards can only come from this add.
            File.Delete(bitmap);
            AddConfigForm add = OpenAdd(frm.commandFrm, "Game", "/usr/bin/sleep");
            // Called directly with no arguments.
            Harness.Call(add, "GetExeIcon");
            Harness.Click(add, "btnSure_Click");
            Assert.True(File.Exists(bitmap));
            XmlRW xml = new XmlRW();
            xml.ReadConfigDetail(Path.Combine(frm.m_sXmlFolderDir, "Game.xml"));
            // Entry 1 of the profile's details must be filled and equal entry 1 of the database's
            // icon list, which belongs to the profile after Default.
            Assert.NotEqual("", xml.liConfigDetail[1]);
            xml.ReadDataBase(frm.m_sDataBaseFileDir);
            Assert.Equal(xml.liConfigDetail[1], xml.liConfigIcon[1]);
            Harness.Stop(frm);
        }

        [Fact]
        public void ACopyOfNoProfileAnEmptyOrBadNameANameInUseAndANinthProfileAreRefused()
        {
            FrmMain frm = Harness.Start();
            CommandForm cmd = frm.commandFrm;
            Harness.AnswerMessages(DialogResult.OK);
            XmlRW xml = new XmlRW();
            // With Default gone from the database, a copy has no profile to copy from and is
            // refused with text 128.
            xml.DeleteConfig(frm.m_sDataBaseFileDir, "Default");
            AddConfigForm copy = OpenAdd(cmd, "Copy", "/usr/bin/sleep");
            Harness.Field<QQCheckBox>(copy, "chkCopy").Checked = true;
            Harness.Click(copy, "btnSure_Click");
            // Puts Default back so that the name checks below run against a database that lists
            // it.
            xml.WriteMenu(frm.m_sDataBaseFileDir, "Default", "");
            // A blank name and one containing a slash are each refused with text 133, and
            // "Default" is refused as in use with text 132.
            Harness.Click(OpenAdd(cmd, " ", "/usr/bin/sleep"), "btnSure_Click");
            Harness.Click(OpenAdd(cmd, "a/b", "/usr/bin/sleep"), "btnSure_Click");
            Harness.Click(OpenAdd(cmd, "Default", "/usr/bin/sleep"), "btnSure_Click");
            // Writes database entries P2 to P8 without profile files, bringing the count to eight
            // with Default, so Ninth is refused with text 131.
            for (int i = 2; i <= 8; i++)
            {
                xml.WriteMenu(frm.m_sDataBaseFileDir, "P" + i, "");
            }
            Harness.Click(OpenAdd(cmd, "Ninth", "/usr/bin/sleep"), "btnSure_Click");
            string[] lan = frm.liCurrentLan.ToArray();
            Assert.Equal(new[] { lan[128], lan[133], lan[133], lan[132], lan[131] }, Harness.Messages);
            xml.ReadDataBase(frm.m_sDataBaseFileDir);
            Assert.Equal(8, xml.ConfigFilesNum);
            Assert.False(File.Exists(Path.Combine(frm.m_sXmlFolderDir, "Ninth.xml")));
            Assert.False(File.Exists(Path.Combine(frm.m_sXmlFolderDir, "Copy.xml")));
            Harness.Stop(frm);
        }
    }
}
