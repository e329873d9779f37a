/*
 * Tests the macro, text and shortcut editors against a profile on a device started fresh for each
 * test, since xUnit builds a new instance of the class per test. The constructor opens one
 * CommandEditForm and answers every message box with OK. Open then ties each editor to the command
 * form and to that command editor. The codes checked follow the stored lists: a macro is 100 plus
 * its index, a text 200 plus its index and a shortcut 300 plus its index. Deleting an entry
 * therefore lowers the codes of the entries after it.
 */
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ControlExs;
using HIDClass;
using KangCtrl;
using OBTAFEN.MainChildForms;
using Xunit;

namespace OBTAFEN.Tests
{
    /// <summary>
    /// The macro, text and shortcut editors opened from the command editor, recording with the
    /// keyboard hook, the printable key list and the lock of a profile.
    /// </summary>
    public class EntryTests
    {
        private readonly FrmMain frm;
        private readonly CommandForm cmd;
        private readonly CommandEditForm edit;
        private readonly string[] lan;
        private readonly XmlRW xml = new XmlRW();

        public EntryTests()
        {
            frm = DeviceTests.StartWithDevice();
            cmd = frm.commandFrm;
            lan = frm.liCurrentLan.ToArray();
            edit = new CommandEditForm(0, 2, cmd.m_arrayKeyRecordList, 0);
            edit._mycommandFrm = cmd;
            edit.Show();
            Harness.AnswerMessages(DialogResult.OK);
        }

        /// <summary>
        /// Sets the two properties by reflection so that one helper serves every editor type.
        /// Showing the form and pumping 100 ms gives it time to load before fields are set.
        /// </summary>
        private T Open<T>(T form) where T : Form
        {
            typeof(T).GetProperty("_mycommandFrm").SetValue(form, cmd);
            typeof(T).GetProperty("_mycommandeditFrm").SetValue(form, edit);
            form.Show();
            Harness.Pump(100);
            return form;
        }

        /// <summary>
        /// Sends a key down with flags 0 and then an up with flags 2, so the recording hook sees a
        /// whole press.
        /// </summary>
        private static void Key(int vk)
        {
            FileIO.keybd_event((byte)vk, 0, 0, 0);
            FileIO.keybd_event((byte)vk, 0, 2, 0);
        }

        /// <summary>
        /// Assigns a code and label to a key slot and saves the keys, without an apply.
        /// </summary>
        private void Bind(int keyTag, int code, string name)
        {
            cmd.ReveData(keyTag, code, name, null);
            cmd.SaveFile(CmdSaveType.CmdSave);
        }

        /// <summary>
        /// Returns the codes of the command list as saved in the profile.
        /// </summary>
        private string[] CommandCodes()
        {
            xml.ReadCommands(cmd.m_sSeltCogDir);
            return xml.liCommandData.ToArray();
        }

        [Fact]
        public void RecordingListsEachKeyOnceAndTheSavedMacroPlaysBack()
        {
            SetHookForm hook = Open(new SetHookForm(cmd.m_arrayKeyRecordList));
            Harness.ClearLog();
            // Recording starts by installing a hook with idHook 13.
            Harness.Click(hook, "btnStartStop_Click");
            Assert.Contains(Harness.LogLines(), l => l.StartsWith("SetWindowsHookEx idHook=13"));
            // A is sent down once and then pressed again, and B to J follow: ten keys in all. The
            // list shows only A to H, once each, so a repeated down is listed once and recording
            // keeps eight keys.
            FileIO.keybd_event(0x41, 0, 0, 0);
            Key(0x41);
            for (int vk = 0x42; vk <= 0x4A; vk++)
            {
                Key(vk);
            }
            Assert.Equal("↓A\r\n↓B\r\n↓C\r\n↓D\r\n↓E\r\n↓F\r\n↓G\r\n↓H\r\n", Harness.Field<TextEx>(hook, "txtList").Text);
            Harness.Click(hook, "btnStartStop_Click");
            Assert.Contains(Harness.LogLines(), l => l.StartsWith("UnhookWindowsHookEx"));
            Harness.Field<TextEx>(hook, "HookName").Text = "letters";
            Harness.Click(hook, "btnSure_Click");
            Assert.Equal(1, xml.ReadHooks(cmd.m_sSeltCogDir));
            Assert.Equal(8, ((ArrayList)xml.liHookKeyRecord[0]).Count);

            // Confirming the command editor assigns the new macro to the middle button, labelled
            // lan[82] plus its name.
            Harness.Click(edit, "btnSure_Click");
            Assert.Equal(lan[82] + "letters", Harness.Field<ImageButton>(cmd, "btnMiddle").Text);
            cmd.ApplyOkPro();
            string[] played = DeviceTests.Press(0x01, 800).Where(l => l.StartsWith("keybd_event")).ToArray();
            Assert.Equal("keybd_event vk=0x41 scan=0x1e flags=0x1", played[0]);
            // Eight recorded keys give 24 keybd_event lines, three per key, as in the two-key
            // macro of DeviceTests.
            Assert.Equal(24, played.Length);

            hook = Open(new SetHookForm(cmd.m_arrayKeyRecordList));
            Harness.Click(hook, "btnStartStop_Click");
            Harness.ClearLog();
            // Clearing while recording also removes the hook.
            Harness.Click(hook, "btnClear_Click");
            Assert.Contains(Harness.LogLines(), l => l.StartsWith("UnhookWindowsHookEx"));
            Harness.Stop(frm);
        }

        [Fact]
        public void RecordingKeepsEachKeyOfACombinationAndRemapsOnlyThePressedKey()
        {
            SetHookForm hook = Open(new SetHookForm(cmd.m_arrayKeyRecordList));
            Harness.Click(hook, "btnStartStop_Click");
            // LControlKey goes down twice before A and comes up after it, and 0x0C is pressed
            // alone. The list keeps LControlKey once, then A, and shows 0x0C as NumPad5.
            FileIO.keybd_event(0xA2, 0, 0, 0);
            FileIO.keybd_event(0xA2, 0, 0, 0);
            Key(0x41);
            FileIO.keybd_event(0xA2, 0, 2, 0);
            Key(0x0C);
            Key(0x42);
            Assert.Equal("↓LControlKey\r\n↓A\r\n↓NumPad5\r\n↓B\r\n", Harness.Field<TextEx>(hook, "txtList").Text);
            Harness.Stop(frm);
        }

        [Fact]
        public void MacrosAreRefusedEditedAndDeletedWithTheirKeysRestoredAndRenumbered()
        {
            string profile = cmd.m_sSeltCogDir;
            xml.WriteHook(profile, "a", "↓A ", new ArrayList { "True False 0 65 A" });
            xml.WriteHook(profile, "b", "↓B ", new ArrayList { "True False 0 66 B" });
            // Middle gets macro a (code 100) and G1 macro b (101), and b is also put in the
            // command list.
            Bind(0, 100, lan[82] + "a");
            Bind(1, 101, lan[82] + "b");
            cmd.addCommand(101, lan[82] + "b");

            SetHookForm hook = Open(new SetHookForm(cmd.m_arrayKeyRecordList));
            // Confirming with no name gives lan[141]. The name of an existing macro gives lan[139]
            // and switches the form to edit mode.
            Harness.Click(hook, "btnSure_Click");
            Harness.Field<TextEx>(hook, "HookName").Text = "b";
            Harness.Field<TextEx>(hook, "txtList").Text = "↓B\r\n";
            Harness.Click(hook, "btnSure_Click");
            Assert.Equal(new[] { lan[141], lan[139] }, Harness.Messages);
            Assert.True(Harness.Field<QQRadioButton>(hook, "rbtnEdit").Checked);

            // Recording C in edit mode and confirming replaces b's keys.
            Harness.Click(hook, "btnStartStop_Click");
            Key(0x43);
            Harness.Click(hook, "btnStartStop_Click");
            Harness.Click(hook, "btnSure_Click");
            Assert.Equal("↓C ", xml.SelectHook(profile, "b"));

            hook = Open(new SetHookForm(cmd.m_arrayKeyRecordList));
            Harness.Field<QQRadioButton>(hook, "rbtnEdit").Checked = true;
            Harness.Field<MyComboBox>(hook, "comboHook").SelectedIndex = 0;
            // Deleting macro a at index 0 puts middle back to its default code 2. It also moves b
            // from 101 to 100, both on G1 and in the command list.
            Harness.Click(hook, "btnDelete_Click");
            xml.ReadHooks(profile);
            Assert.Equal(new[] { "b" }, xml.liHookName);
            Assert.Equal(new[] { 2, 100 }, new[] { cmd.commandData[0], cmd.commandData[1] });
            Assert.Equal(new[] { "100" }, CommandCodes());

            // Macros m1 to m99 bring the count to 100. Editing b in edit mode is still saved, and
            // no lan[140] appears.
            for (int i = 1; i < 100; i++)
            {
                xml.WriteHook(profile, "m" + i, "↓A ", new ArrayList { "True False 0 65 A" });
            }
            hook = Open(new SetHookForm(cmd.m_arrayKeyRecordList));
            Harness.Field<QQRadioButton>(hook, "rbtnEdit").Checked = true;
            Harness.Click(hook, "btnStartStop_Click");
            Key(0x44);
            Harness.Click(hook, "btnSure_Click");
            Assert.Equal("↓D ", xml.SelectHook(profile, "b"));
            Assert.DoesNotContain(lan[140], Harness.Messages);

            // With b and m1 to m99 at indexes 0 to 99, slow lands at index 100 of
            // m_arrayKeyRecordList after the apply. Its first record keeps the delay 40000 from
            // the third field.
            xml.WriteHook(profile, "slow", "◎40000ms ↓A ", new ArrayList { "True False 40000 65 A" });
            cmd.ApplyOkPro();
            Assert.Equal(40000, ((KeyRecord)((ArrayList)cmd.m_arrayKeyRecordList[100])[0]).sleeptime);
            Harness.Stop(frm);
        }

        [Fact]
        public void TextsAreWrittenEditedLimitedAndDeletedWithRenumbering()
        {
            string profile = cmd.m_sSeltCogDir;
            xml.WriteText(profile, "a", "first");
            xml.WriteText(profile, "b", "second");
            // G2 gets text b (201) and G1 shortcut s (300), and b also goes into the command list.
            Bind(2, 201, lan[83] + "b");
            Bind(1, 300, lan[84] + "s");
            cmd.addCommand(201, lan[83] + "b");

            SetTextForm text = Open(new SetTextForm());
            Harness.Field<TextEx>(text, "TextName").Text = "c";
            // A text of 501 characters is refused with lan[147]. The same form then saves a
            // two-line text unchanged, line break included.
            Harness.Field<TextEx>(text, "TextCommand").Text = new string('x', 501);
            Harness.Click(text, "btnSure_Click");
            Assert.Equal(new[] { lan[147] }, Harness.Messages);
            Harness.Field<TextEx>(text, "TextCommand").Text = "third\r\nline";
            Harness.Click(text, "btnSure_Click");
            Assert.Equal("third\r\nline", xml.SelectText(profile, "c"));

            text = Open(new SetTextForm());
            Harness.Field<QQRadioButton>(text, "rbtnEdit").Checked = true;
            // In edit mode, item 2 is text c, the third one stored, and its content is replaced.
            Harness.Field<MyComboBox>(text, "comboText").SelectedIndex = 2;
            Harness.Field<TextEx>(text, "TextCommand").Text = "changed";
            Harness.Click(text, "btnSure_Click");
            Assert.Equal("changed", xml.SelectText(profile, "c"));

            // The handlers queued here run nested. Pressing G2 opens the command editor, whose
            // text button opens the text editor, where text a is deleted before closing. The
            // command editor is then confirmed.
            Harness.Answer<SetTextForm>(t =>
            {
                Harness.Field<QQRadioButton>(t, "rbtnEdit").Checked = true;
                Harness.Field<MyComboBox>(t, "comboText").SelectedIndex = 0;
                Harness.Click(t, "btnDelete_Click");
                Harness.Click(t, "btnClose_Click");
            });
            Harness.Answer<CommandEditForm>(f =>
            {
                Harness.Call(f, "MoreBtn_Click", Harness.Field<object>(f, "TextBtn"), System.EventArgs.Empty);
                Harness.Click(f, "btnSure_Click");
            });
            Harness.Call(cmd, "btnCommon_MouseDown", Harness.Field<ImageButton>(cmd, "btnG2"), ProfileTests.Left);
            xml.ReadTexts(profile);
            // With a gone, b moves to index 0, so G2's 201 becomes 200 in both the keys and the
            // list, while G1's 300 is kept. Pressing bit 0x04, which is G2, then copies b's text
            // "second".
            Assert.Equal(new[] { "b", "c" }, xml.liTextName);
            Assert.Equal(new[] { 300, 200 }, new[] { cmd.commandData[1], cmd.commandData[2] });
            Assert.Equal(new[] { "200" }, CommandCodes());
            cmd.ApplyOkPro();
            DeviceTests.Press(0x04);
            Assert.Equal("second", Clipboard.GetText());
            Harness.Stop(frm);
        }

        [Fact]
        public void ShortcutsOpenFilesFoldersAndAddressesAndAreRenumberedAfterADelete()
        {
            string profile = cmd.m_sSeltCogDir;
            // Opening and closing the shortcut editor leaves middle's 63 unchanged, both in memory
            // and at entry 2 of the saved key list.
            Bind(0, 63, lan[61]);
            Harness.Click(Open(new SetOpenForm()), "btnClose_Click");
            xml.ReadKeys(profile);
            Assert.Equal(new[] { "63", "0 1 63 6 7 4 5" }, new[] { cmd.commandData[0].ToString(), xml.liKeyCode });
            SetOpenForm open = Open(new SetOpenForm());
            Harness.Field<TextEx>(open, "OpenName").Text = "file";
            // A file keeps the default option, stored as "True" in the third field. The folder
            // option stores "False".
            Harness.Field<TextEx>(open, "OpenFileDir").Text = "/usr/bin/env";
            Harness.Click(open, "btnSure_Click");
            open = Open(new SetOpenForm());
            Harness.Field<QQRadioButton>(open, "rbtnFolder").Checked = true;
            Harness.Field<TextEx>(open, "OpenName").Text = "folder";
            Harness.Field<TextEx>(open, "OpenFileDir").Text = "/tmp";
            Harness.Click(open, "btnSure_Click");
            open = Open(new SetOpenForm());
            Harness.Field<QQRadioButton>(open, "rbtnWaytwo").Checked = true;
            Harness.Field<TextEx>(open, "OpenName").Text = "web";
            Harness.Field<TextEx>(open, "OpenHtmlDir").Text = "not an address";
            Harness.Click(open, "btnSure_Click");
            Assert.Equal(new[] { lan[143] }, Harness.Messages);
            Harness.Field<TextEx>(open, "OpenHtmlDir").Text = "www.example.com";
            Harness.Click(open, "btnSure_Click");
            Assert.Equal(new[] { "0", "/usr/bin/env", "True" }, xml.SelectOpen(profile, "file"));
            Assert.Equal(new[] { "0", "/tmp", "False" }, xml.SelectOpen(profile, "folder"));
            Assert.Equal("http://www.example.com", xml.SelectOpen(profile, "web")[1]);

            // Middle gets web at index 2 (302). Deleting file at index 0 makes it 301, both on the
            // button and in the command list, and the press then opens web.
            Bind(0, 302, lan[84] + "web");
            cmd.addCommand(302, lan[84] + "web");
            open = Open(new SetOpenForm());
            Harness.Field<QQRadioButton>(open, "rbtnEdit").Checked = true;
            Harness.Field<MyComboBox>(open, "comboOpen").SelectedIndex = 0;
            Harness.Click(open, "btnDelete_Click");
            xml.ReadOpens(profile);
            Assert.Equal(new[] { "folder", "web" }, xml.liOpenName);
            Assert.Equal(301, cmd.commandData[0]);
            Assert.Equal(new[] { "301" }, CommandCodes());
            cmd.ApplyOkPro();
            Assert.Contains("iexplore.exe http://www.example.com", DeviceTests.Press(0x01, 800));

            open = Open(new SetOpenForm());
            Harness.Field<QQRadioButton>(open, "rbtnWaytwo").Checked = true;
            Harness.Field<TextEx>(open, "OpenName").Text = "secure";
            // An address that already starts with https is stored as given.
            Harness.Field<TextEx>(open, "OpenHtmlDir").Text = "https://www.example.org";
            Harness.Click(open, "btnSure_Click");
            Assert.Equal("https://www.example.org", xml.SelectOpen(profile, "secure")[1]);
            Harness.Stop(frm);
        }

        [Fact]
        public void PrintWritesTheKeyListAndOpensIt()
        {
            Harness.ClearLog();
            // Printing writes KeyList.html into m_sHtmlFolderDir with the key labels and the
            // profile name, then opens it with iexplore.exe.
            Harness.Click(cmd, "btnPrint_Click");
            Harness.Pump(500);
            string page = File.ReadAllText(Path.Combine(frm.m_sHtmlFolderDir, "KeyList.html"));
            Assert.Contains(lan[49], page);
            Assert.Contains("Default", page);
            Assert.Contains("iexplore.exe " + Path.Combine(frm.m_sHtmlFolderDir, "KeyList.html"), Harness.LogLines());
            Harness.Stop(frm);
        }

        [Fact]
        public void ALockedProfileWhoseProgramRunsRefusesKeyEdits()
        {
            // A real process is started so the profile can name a program that is running.
            Process sleep = Process.Start("sleep", "30");
            try
            {
                // Rewrites the profile's details so they name /bin/sleep and sleep. With that
                // program running, pressing middle gives lan[127] and the command editor never
                // opens.
                xml.EditConfigDetail(cmd.m_sSeltCogDir, new[] { "Default", "", "1", "/bin/sleep", "sleep", "1" });
                bool opened = false;
                Harness.Answer<CommandEditForm>(f => { opened = true; f.Close(); });
                Harness.Call(cmd, "btnCommon_MouseDown", Harness.Field<ImageButton>(cmd, "btnMiddle"), ProfileTests.Left);
                Assert.Equal(new[] { lan[127] }, Harness.Messages);
                Assert.False(opened);
            }
            finally
            {
                // The process is killed in finally so it does not outlive a failed assertion.
                sleep.Kill();
            }
            Harness.Stop(frm);
        }
    }
}
