/*
 * Checks a first start and a restart: the data files created, the key values loaded into the
 * Command tab, and the system settings logged. It also opens the main window from the tray and
 * moves between its tabs and buttons. Finally it presses the Service tab's links and checks the
 * addresses they open in the log.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ControlExs;
using Xunit;

namespace OBTAFEN.Tests
{
    public class StartTests
    {
        [Fact]
        public void FirstStartCreatesTheDataAndLaterStartsReuseIt()
        {
            FrmMain frm = Harness.Start();
            string profile = Path.Combine(Harness.Dir, "XML", "Default.xml");
            Assert.True(File.Exists(Path.Combine(Harness.Dir, "DataBase.xml")));
            Assert.True(File.Exists(profile));
            Assert.Equal("Default", new XmlRW().ReadDataBase(frm.m_sDataBaseFileDir));
            // These match fields 2, 5 and 6 of Default's key code string "0 1 2 6 7 4 5".
            Assert.Equal(new[] { 2, 4, 5 }, frm.commandFrm.m_nKeyData);
            string[] log = Harness.LogLines();
            Assert.Contains("SystemParametersInfo action=0x71 uiParam=10 pvParam=10 winIni=0x3", log);
            Assert.Contains("SystemParametersInfo action=0x20 uiParam=700 pvParam=0 winIni=0x3", log);
            Harness.Stop(frm);

            XmlRW xml = new XmlRW();
            xml.ReadKeys(profile);
            // Changing field 2 from 2 to 50 must show up after the restart as 50, 4, 5.
            xml.EditKeys(profile, "0 1 50 6 7 4 5", xml.liKeyName.ToArray());
            frm = Harness.Start(false);
            Assert.Equal(new[] { 50, 4, 5 }, frm.commandFrm.m_nKeyData);
            // A restart must reuse Default.xml rather than write another profile file.
            Assert.Single(Directory.GetFiles(Path.Combine(Harness.Dir, "XML")));
            Harness.Stop(frm);
        }
    
        [Fact]
        public void TheMainWindowOpensFromTheTrayShowsTheProfileAndSwitchesTabs()
        {
            FrmMain frm = Harness.Start();
            string[] lan = frm.liCurrentLan.ToArray();
            // Start shows the window, but it is expected to stay hidden until the tray icon is
            // double-clicked.
            Assert.False(frm.Visible);
            Harness.Click(frm, "MainIcon_DoubleClick");
            Assert.True(frm.Visible);
            Assert.Equal(FormWindowState.Normal, frm.WindowState);
            TabControlEx tabs = Harness.Field<TabControlEx>(frm, "tabMain");
            Assert.Same(Harness.Field<TabPage>(frm, "tabCommand"), tabs.SelectedTab);
            CommandForm cmd = frm.commandFrm;
            Assert.Equal(new[] { lan[49], lan[51], lan[52] }, new[] { "btnMiddle", "btnG1", "btnG2" }.Select(b => Harness.Field<ImageButton>(cmd, b).Text));
            Assert.Equal("Default", Harness.Field<ImageButton>(cmd, "configZero").ToolTipText);

            Harness.Click(frm, "btnSetup_Click");
            Assert.Same(Harness.Field<TabPage>(frm, "tabSetup"), tabs.SelectedTab);
            Harness.Click(frm, "btnService_Click");
            Assert.Same(Harness.Field<TabPage>(frm, "tabService"), tabs.SelectedTab);
            Harness.Click(frm, "btnCommand_Click");
            Assert.Same(Harness.Field<TabPage>(frm, "tabCommand"), tabs.SelectedTab);

            // Close only hides the window; the Pump lets the hide happen before Visible is
            // checked, and the window must not be disposed.
            Harness.Click(frm, "btnClose_Click");
            Harness.Pump(100);
            Assert.False(frm.Visible);
            Assert.False(frm.IsDisposed);
            Harness.Click(frm, "MainIcon_DoubleClick");
            Assert.True(frm.Visible);
            Harness.Call(frm, "btnClose_MouseUp", frm, ProfileTests.Left);
            Assert.False(frm.Visible);
            Harness.Click(frm, "toolMax_Click");
            Assert.True(frm.Visible);
            Harness.Stop(frm);
        }

        [Fact]
        public void TheHelpTabOpensItsAddresses()
        {
            FrmMain frm = Harness.Start();
            ServiceForm help = frm.serviceFrm;
            Harness.ClearLog();
            // The update and help buttons are expected to open one and the same address, so the
            // log holds it twice. The name link opens a help site, and the email link opens a mail
            // address.
            Harness.Click(help, "btnUpdate_Click");
            Harness.Click(help, "btnHelp_Click");
            // The handlers are given event arguments carrying no link.
            Harness.Call(help, "linkName_LinkClicked", help, new LinkLabelLinkClickedEventArgs(null));
            Harness.Call(help, "linkEmail_LinkClicked", help, new LinkLabelLinkClickedEventArgs(null));
            // Gives the launched commands half a second to write their lines before the log is
            // read.
            Harness.Pump(500);
            string[] log = Harness.LogLines();
            Assert.Equal(2, log.Count(l => l == "iexplore.exe http://www.vendor.example/support/dm/driver/GKM602R#display"));
            Assert.Contains("iexplore.exe http://help.vendor.example", log);
            Assert.Contains("mailto:support@vendor.example", log);
            Harness.Stop(frm);
        }
    }
}
