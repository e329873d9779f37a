/*
 * Runs FrmMain with the device present as an empty file at Harness.Device: writing the file makes
 * it detected, and deleting it makes it lost. Presses reach the program as reports appended by
 * Harness. Each check reads the log of Windows calls the program made meanwhile, so the expected
 * strings spell out the exact call, handle and arguments. The exit cases run in a separate mono
 * process through ChildProgram, because their action ends the program.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using HIDClass;
using Xunit;

namespace OBTAFEN.Tests
{
    /// <summary>
    /// The device's buttons, its removal and return, Exit and the control messages, through
    /// MyHID's reading thread and FrmMain's message handling, with the stand-in device.
    /// </summary>
    public class DeviceTests
    {
        /// <summary>
        /// Clears the saved data and creates the device file before starting, so the program finds
        /// the device at start. The assertion stops the test at once if it did not.
        /// </summary>
        internal static FrmMain StartWithDevice()
        {
            Harness.ResetData();
            File.WriteAllBytes(Harness.Device, new byte[0]);
            FrmMain frm = Harness.Start(false);
            Assert.True(frm._myHid.myDeviceDetected);
            return frm;
        }

        /// <summary>
        /// Presses and releases a device button and returns what the stand-in logged meanwhile.
        /// </summary>
        internal static string[] Press(byte bit, int wait = 300)
        {
            Harness.ClearLog();
            // The bit is held for wait milliseconds, and then a zero report releases it. The
            // second pump gives the release's actions time to reach the log too.
            Harness.AppendReport(bit);
            Harness.Pump(wait);
            Harness.AppendReport(0);
            Harness.Pump(300);
            return Harness.LogLines();
        }

        private static string[] PressAssigned(CommandForm cmd, int code, int wait = 300)
        {
            // Puts the code on the middle button through ReveData and applies it, then presses bit
            // 0x01, which is the middle button. The filter drops lookup, read, cursor and 0x465
            // message lines, so the assertions mainly see the command's own calls.
            cmd.ReveData((int)CommandKey.Middle, code, "x", null);
            cmd.ApplyOkPro();
            return Press(0x01, wait).Where(l => !l.StartsWith("MapVirtualKey") && !l.StartsWith("ReadFile") && !l.Contains("msg=0x465") && !l.StartsWith("GetCursorPos")).ToArray();
        }

        [Fact]
        public void EachKindOfAssignmentRunsOnAPressAndRelease()
        {
            FrmMain frm = StartWithDevice();
            CommandForm cmd = frm.commandFrm;
            string profile = cmd.m_sSeltCogDir;
            XmlRW xml = new XmlRW();
            xml.WriteHook(profile, "m", "↓A ↓B ", new ArrayList { "True False 0 65 A", "True False 200 66 B" });
            xml.WriteText(profile, "t", "hello");
            xml.WriteOpen(profile, "w", new[] { "1", "http://www.example.com", "False" });

            // Unassigned, bit 0x02 posts message 0x465 with wParam 1 and lParam 2 to the main
            // window. Of the mouse_event lines whose flags begin with 0x1, it leaves exactly one:
            // flags 0x100 with data 2.
            string[] log = Press(0x02);
            Assert.Contains("PostMessage hwnd=0x" + frm.Handle.ToString("x") + " msg=0x465 wParam=0x1 lParam=0x2", log);
            Assert.Equal(new[] { "mouse_event flags=0x100 dx=100 dy=100 data=2" }, log.Where(l => l.StartsWith("mouse_event flags=0x1")).ToArray());

            Assert.Equal(new[] { "mouse_event flags=0x2 dx=100 dy=100 data=0", "mouse_event flags=0x4 dx=100 dy=100 data=0" }, PressAssigned(cmd, 0));
            // lParam 0x640064 holds 100 in both words, matching the cursor position dx=100 dy=100
            // in the mouse_event lines.
            Assert.Contains("PostMessage hwnd=0x0 msg=0x20a wParam=0x780000 lParam=0x640064", PressAssigned(cmd, 9));
            // MAKELONG puts its first argument in the high word and its second in the low word:
            // 100 is 0x0064, and -200 as 16 bits is 0xFF38, giving 0x0064FF38.
            Assert.Equal(0x0064FF38, Harness.Call(frm, "MAKELONG", 100, -200));
            Assert.Contains("PostMessage hwnd=0x0 msg=0x114 wParam=0x0 lParam=0x0", PressAssigned(cmd, 6));
            // Code 60 presses two keys in order, 0x11 and then 0x58. Take(2) checks only those
            // first two lines.
            Assert.Equal(new[] { "keybd_event vk=0x11 scan=0x1d flags=0x1", "keybd_event vk=0x58 scan=0x2d flags=0x1" }, PressAssigned(cmd, 60).Take(2).ToArray());
            Assert.Equal("keybd_event vk=0x73 scan=0x3e flags=0x1", PressAssigned(cmd, 21)[1]);
            Assert.Equal("keybd_event vk=0xb3 scan=0x0 flags=0x1", PressAssigned(cmd, 40)[0]);
            // Codes 47, 48 and 50 start programs, so their presses pump 800 ms to give the launch
            // time to be logged.
            Assert.Contains("mailto:", PressAssigned(cmd, 47, 800));
            Assert.Contains("explorer.exe ::{20D04FE0-3AEA-1069-A2D8-08002B30309D}", PressAssigned(cmd, 48, 800));
            Assert.Contains("calc.exe", PressAssigned(cmd, 50, 800));

            // The macro written above for code 100 holds A and B. The expected log is both presses
            // first, then for each key in turn a line with flags 0x3 and one with flags 0x2.
            string[] macro = PressAssigned(cmd, 100, 800).Where(l => l.StartsWith("keybd_event")).ToArray();
            Assert.Equal(new[] { "keybd_event vk=0x41 scan=0x1e flags=0x1", "keybd_event vk=0x42 scan=0x30 flags=0x1",
                "keybd_event vk=0x41 scan=0x1e flags=0x3", "keybd_event vk=0x41 scan=0x0 flags=0x2",
                "keybd_event vk=0x42 scan=0x30 flags=0x3", "keybd_event vk=0x42 scan=0x0 flags=0x2" }, macro);

            // Code 200 is the first stored text, so its press leaves "hello" on the clipboard.
            // Code 300, the first shortcut, opens its address with iexplore.exe.
            PressAssigned(cmd, 200);
            Assert.Equal("hello", Clipboard.GetText());
            Assert.Contains("iexplore.exe http://www.example.com", PressAssigned(cmd, 300, 800));
            Harness.Stop(frm);
        }

        [Fact]
        public void UnpluggingShowsTheNoDeviceBackgroundAndClosesDialogsUntilItIsBack()
        {
            FrmMain frm = StartWithDevice();
            Harness.Click(frm, "MainIcon_DoubleClick");
            CommandForm cmd = frm.commandFrm;
            // The command editor is shown without blocking, so the test can later check that
            // losing the device disposes it.
            cmd.commandeditFrm = new CommandEditForm(0, 2, cmd.m_arrayKeyRecordList, 0);
            cmd.commandeditFrm._mycommandFrm = cmd;
            cmd.commandeditFrm.Show();
            PictureBox back = Harness.Field<PictureBox>(frm, "picBack");
            Control tabs = Harness.Field<Control>(frm, "tabMain");

            // Deleting the device file counts as unplugging, and 800 ms of pumping gives the
            // reading thread time to notice.
            File.Delete(Harness.Device);
            Harness.Pump(800);
            Assert.False(frm._myHid.myDeviceDetected);
            Assert.Same(frm.CurNoFindUSB, back.Image);
            // A lower child index is nearer the front in Windows Forms, so the no-device picture
            // covers the tabs.
            Assert.True(frm.Controls.GetChildIndex(back) < frm.Controls.GetChildIndex(tabs));
            Assert.True(cmd.commandeditFrm.IsDisposed);

            File.WriteAllBytes(Harness.Device, new byte[0]);
            Harness.Pump(800);
            Assert.True(frm._myHid.myDeviceDetected);
            Assert.Same(frm.CurMainImg, back.Image);
            // Once the device is back, the picture goes to the last index behind every other
            // control. Presses work again: the middle button's default gives a mouse_event with
            // flags 0x20.
            Assert.Equal(frm.Controls.Count - 1, frm.Controls.GetChildIndex(back));
            Assert.Contains("mouse_event flags=0x20 dx=100 dy=100 data=0", Press(0x01));
            Harness.Stop(frm);
        }

        [Theory]
        [InlineData("exit-menu")]
        [InlineData("exit-message")]
        public void ExitSendsTheCloseReportAndEndsTheProgram(string action)
        {
            Harness.ResetData();
            File.WriteAllBytes(Harness.Device, new byte[0]);
            // The test assembly is started under mono with the action as its only argument, which
            // ChildProgram.Main reads. It runs in the same working directory as Harness.Dir.
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + typeof(DeviceTests).Assembly.Location + "\" " + action);
            start.UseShellExecute = false;
            start.WorkingDirectory = Harness.Dir;
            Process child = Process.Start(start);
            // The child must end on its own within a minute. Before it does, it must have written
            // the report 06 04 00 00 00 00 00 00 to the device.
            Assert.True(child.WaitForExit(60000));
            Assert.Contains(Harness.LogLines(), l => l.StartsWith("WriteFile") && l.EndsWith("bytes=06 04 00 00 00 00 00 00"));
        }

        [Fact]
        public void MessageOneHundredOneShowsTheWindow()
        {
            FrmMain frm = Harness.Start();
            // The close button hides the window without ending the program. Message 0x465 with
            // lParam 101 brings it back in its normal state and in the taskbar.
            Harness.Call(frm, "btnClose_MouseUp", frm, ProfileTests.Left);
            Assert.False(frm.Visible);
            FileIO.PostMessage(frm.Handle, 0x0465, 0, 101);
            Harness.Pump(300);
            Assert.True(frm.ShowInTaskbar);
            Assert.True(frm.Visible);
            Assert.Equal(FormWindowState.Normal, frm.WindowState);
            Harness.Stop(frm);
        }

        [Fact]
        public void ApplyAndOkSetTheSystemSettingsSaveTheProfileAndConfirm()
        {
            FrmMain frm = Harness.Start();
            Harness.Click(frm, "MainIcon_DoubleClick");
            Harness.AnswerMessages(DialogResult.OK);
            // Tracking set to 8 in the setup data reaches SystemParametersInfo as 16 for both
            // parameters, while the profile file stores "8".
            frm.setupFrm.SetupData[(int)KeyVar.Tracking] = 8;
            Harness.ClearLog();
            Harness.Click(frm, "picApply_Click");
            Assert.Contains("SystemParametersInfo action=0x71 uiParam=16 pvParam=16 winIni=0x3", Harness.LogLines());
            Assert.Equal(new[] { frm.liCurrentLan[121] }, Harness.Messages);
            XmlRW xml = new XmlRW();
            xml.ReadSetUp(frm.commandFrm.m_sSeltCogDir);
            Assert.Equal("8", xml.liSetupDetail[(int)Pvar.Tracking]);
            // Apply keeps the window open, while OK hides it.
            Assert.True(frm.Visible);
            Harness.Click(frm, "btnOk_Click");
            Assert.False(frm.Visible);
            Harness.Stop(frm);
        }

        [Fact]
        public void DraggingTheWindowAndASecondStartReachTheirWindowsCalls()
        {
            FrmMain frm = Harness.Start();
            Harness.ClearLog();
            Harness.Call(frm, "FrmMain_MouseDown", frm, ProfileTests.Left);
            // Dragging the form first releases capture and then sends message 0x112 with wParam
            // 0xf012 to its own handle. HandleRunningInstance, given the current process, brings
            // that process's window forward with ShowWindowAsync and SetForegroundWindow.
            Harness.CallStatic(typeof(FrmMain).Assembly.GetType("OBTAFEN.ProgramMain"), "HandleRunningInstance", Process.GetCurrentProcess());
            Assert.Equal(new[] { "ReleaseCapture", "SendMessage hwnd=0x" + frm.Handle.ToString("x") + " msg=0x112 wParam=0xf012 lParam=0x0" }, Harness.LogLines().Take(2).ToArray());
            Assert.Contains(Harness.LogLines(), l => l.StartsWith("ShowWindowAsync") && l.EndsWith("cmdShow=1"));
            Assert.Contains(Harness.LogLines(), l => l.StartsWith("SetForegroundWindow"));
            Harness.Stop(frm);
        }
    }
}
