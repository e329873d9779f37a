/*
 * Exercises the Setup tab's Apply, Restore and Cancel, and a profile's round trip through export
 * and import. Apply is checked through the SystemParametersInfo lines written to Harness.Log and
 * through the setup saved in the selected profile's file. A second start with fresh set to false
 * checks that the saved values come back.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ControlExs;
using OBTAFEN.MainConfigFileBox;
using Xunit;

namespace OBTAFEN.Tests
{
    /// <summary>
    /// The Setup tab, and exporting and importing a profile.
    /// </summary>
    public class ScreenTests
    {
        [Fact]
        public void SetupIsAppliedSavedShownAgainRestoredAndCancelled()
        {
            FrmMain frm = Harness.Start();
            Harness.AnswerMessages(DialogResult.OK);
            // The test expects tracking 8 to reach the log as 16, the page radio as -1, and
            // double-click 4 as 400.
            Harness.Field<TrackBar>(frm.setupFrm, "trackTracking").Value = 8;
            Harness.Field<QQRadioButton>(frm.setupFrm, "rbtnPage").Checked = true;
            Harness.Field<TrackBar>(frm.setupFrm, "trackDbclick").Value = 4;
            // Cleared so the log holds only the calls made by this Apply.
            Harness.ClearLog();
            Harness.Click(frm, "picApply_Click");
            string[] log = Harness.LogLines();
            Assert.Contains("SystemParametersInfo action=0x71 uiParam=16 pvParam=16 winIni=0x3", log);
            Assert.Contains("SystemParametersInfo action=0x69 uiParam=-1 pvParam=0 winIni=0x3", log);
            Assert.Contains("SystemParametersInfo action=0x20 uiParam=400 pvParam=0 winIni=0x3", log);
            XmlRW xml = new XmlRW();
            xml.ReadSetUp(frm.commandFrm.m_sSeltCogDir);
            Assert.Equal(new[] { "0", "1 3", "8", "4" }, xml.liSetupDetail);

            // A newly added profile shows tracking 5 rather than the 8 applied to Default.
            // Clicking Default's icon brings back 8.
            Harness.Click(ProfileTests.OpenAdd(frm.commandFrm, "Game", "/usr/bin/sleep"), "btnSure_Click");
            Assert.Equal(5, Harness.Field<TrackBar>(frm.setupFrm, "trackTracking").Value);
            Harness.Call(frm.commandFrm, "configIcon_MouseDown", Harness.Field<ImageButton>(frm.commandFrm, "configZero"), ProfileTests.Left);
            Assert.Equal(8, Harness.Field<TrackBar>(frm.setupFrm, "trackTracking").Value);
            Harness.Stop(frm);

            // Start(false) keeps the files, so the setup applied before the restart must be read
            // back into the controls.
            frm = Harness.Start(false);
            Assert.Equal(8, Harness.Field<TrackBar>(frm.setupFrm, "trackTracking").Value);
            Assert.True(Harness.Field<QQRadioButton>(frm.setupFrm, "rbtnPage").Checked);
            Assert.Equal(4, Harness.Field<TrackBar>(frm.setupFrm, "trackDbclick").Value);

            Harness.Click(frm, "btnSetup_Click");
            // Restore only changes the tab's values to 5, 3 and 7 with the lines radio and "3" in
            // the box; Cancel then returns the applied 8, 3 and 4 with the page radio.
            Harness.Click(frm, "picRestore_Click");
            Assert.Equal(new[] { 5, 3, 7 }, new[] { KeyVar.Tracking, KeyVar.Wheel, KeyVar.Dbclick }.Select(v => frm.setupFrm.SetupData[(int)v]));
            Assert.True(Harness.Field<QQRadioButton>(frm.setupFrm, "rbtnLines").Checked);
            Assert.Equal("3", frm.setupFrm.textBox.Text);
            Harness.Click(frm, "picCancel_Click");
            Assert.Equal(new[] { 8, 3, 4 }, new[] { KeyVar.Tracking, KeyVar.Wheel, KeyVar.Dbclick }.Select(v => frm.setupFrm.SetupData[(int)v]));
            Assert.True(Harness.Field<QQRadioButton>(frm.setupFrm, "rbtnPage").Checked);

            Harness.Field<QQRadioButton>(frm.setupFrm, "rbtnLines").Checked = true;
            // Text that is not a number; the test expects a message and expects 3 in the log's
            // line-count call.
            frm.setupFrm.textBox.Text = "abc";
            Harness.AnswerMessages(DialogResult.OK);
            Harness.ClearLog();
            Harness.Click(frm, "picApply_Click");
            log = Harness.LogLines();
            Assert.Contains("SystemParametersInfo action=0x69 uiParam=3 pvParam=ptr winIni=0x3", log);
            Assert.Contains("SystemParametersInfo action=0x20 uiParam=400 pvParam=0 winIni=0x3", log);
            Harness.Stop(frm);
        }

        [Fact]
        public void AnExportedProfileComesBackWithItsContentWhenImported()
        {
            FrmMain frm = Harness.Start();
            CommandForm cmd = frm.commandFrm;
            Harness.AnswerMessages(DialogResult.OK);
            Harness.Click(ProfileTests.OpenAdd(cmd, "Game", "/usr/bin/sleep"), "btnSure_Click");
            string profile = cmd.m_sSeltCogDir;
            XmlRW xml = new XmlRW();
            // Adds a command, hook, text and open entry so the exported file carries one of each
            // kind.
            cmd.addCommand(61, "Copy");
            xml.WriteHook(profile, "m", "↓A ", new System.Collections.ArrayList { "True False 0 65 A" });
            xml.WriteText(profile, "t", "text");
            xml.WriteOpen(profile, "w", new[] { "1", "http://www.example.com", "False" });
            string exported = Path.Combine(Path.GetTempPath(), "obtafen-export.xml");
            File.Delete(exported);
            // The profile's text is taken before export and compared with both the exported file
            // and the imported copy.
            string content = File.ReadAllText(profile);

            PutoutConfigForm export = new PutoutConfigForm();
            export._mycommandFrm = cmd;
            export.Show();
            // The file dialog is closed without choosing a file, so the first btnSure_Click has no
            // path and must write nothing.
            Harness.Answer<Form>(dialog => dialog.Close());
            Harness.Click(export, "btnOpen_Click");
            Harness.Click(export, "btnSure_Click");
            Assert.False(File.Exists(exported));
            Harness.Field<TextEx>(export, "textBoxFile").Text = exported;
            Harness.Click(export, "btnSure_Click");
            Assert.Equal(content, File.ReadAllText(exported));

            Harness.Call(cmd, "configIcon_MouseDown", cmd.configOne, ProfileTests.Left);
            // Game is deleted so that the import has to recreate its file, its icon slot and its
            // database entry.
            Harness.Click(cmd, "ToolStripDelConfig_Click");
            Assert.Null(cmd.configOne.NormalImage);

            PutinConfigForm import = new PutinConfigForm();
            import._mycommandFrm = cmd;
            import.Show();
            Harness.Field<TextEx>(import, "textBoxFile").Text = exported;
            Harness.Click(import, "btnSure_Click");
            Assert.Equal("Game", cmd.configOne.ToolTipText);
            Assert.Equal(content, File.ReadAllText(Path.Combine(frm.m_sXmlFolderDir, "Game.xml")));
            xml.ReadDataBase(frm.m_sDataBaseFileDir);
            Assert.Equal(new[] { "Default", "Game" }, xml.liConfigName);

            import = new PutinConfigForm();
            import._mycommandFrm = cmd;
            import.Show();
            Harness.Field<TextEx>(import, "textBoxFile").Text = exported;
            // Importing the same file again meets a name already in use and is refused with text
            // 132, the same text as a refused add.
            Harness.Click(import, "btnSure_Click");
            Assert.Equal(frm.liCurrentLan[132], Harness.Messages.Last());
            Harness.Stop(frm);
        }
    }
}
