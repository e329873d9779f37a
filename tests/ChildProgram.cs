using System;
using System.Reflection;
using System.Windows.Forms;
using HIDClass;

namespace OBTAFEN.Tests
{
    /// <summary>
    /// Run as a child process by the tests whose action ends the process: it starts the program
    /// through ProgramMain.Main and, once the main window has loaded, does the named action
    /// ("exit-menu": Exit in the tray menu; "exit-message": message 1125 with lParam 100).
    /// </summary>
    public static class ChildProgram
    {
        private static string action;

        public static void Main(string[] args)
        {
            action = args[0];
            Application.Idle += OnIdle;
            typeof(FrmMain).Assembly.GetType("OBTAFEN.ProgramMain").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
        }

        private static void OnIdle(object sender, EventArgs e)
        {
            FrmMain frm = FrmMain.FrmMy;
            if (frm == null || !Harness.Field<bool>(frm, "m_bdoubleclick"))
            {
                return;
            }
            Application.Idle -= OnIdle;
            if (action == "exit-menu")
            {
                Harness.Click(frm, "toolExit_Click");
            }
            else
            {
                FileIO.PostMessage(frm.Handle, 0x0465, 0, 100);
            }
        }
    }
}
