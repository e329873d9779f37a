using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ControlExs;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OBTAFEN.Tests
{
    /// <summary>
    /// Runs the program for the tests, with the stand-in for Windows and the device logging to
    /// Log and the device present while Device exists. Start builds the main window as
    /// ProgramMain.Main does and shows it, so its Load runs; the test pumps the message queue.
    /// Dialogs shown with ShowDialog are answered by the handlers given to Answer.
    /// </summary>
    public static class Harness
    {
        public static readonly string Dir = Path.GetDirectoryName(typeof(FrmMain).Assembly.Location);
        public static readonly string Log = Path.Combine(Dir, "winapi.log");
        public static readonly string Device = Path.Combine(Dir, "hid.dev");
        public static readonly List<string> Messages = new List<string>();
        private static readonly List<KeyValuePair<Type, Action<Form>>> answers = new List<KeyValuePair<Type, Action<Form>>>();
        private static System.Windows.Forms.Timer dialogTimer;

        static Harness()
        {
            Environment.SetEnvironmentVariable("WINAPI_LOG", Log);
            Environment.SetEnvironmentVariable("HID_DEVICE_FILE", Device);
            Environment.SetEnvironmentVariable("PATH", Path.Combine(Dir, "host") + ":" + Environment.GetEnvironmentVariable("PATH"));
        }

        /// <summary>
        /// Removes the profiles, the database, the device and the log, as before a first start.
        /// </summary>
        public static void ResetData()
        {
            foreach (string file in Directory.GetFiles(Path.Combine(Dir, "XML")))
            {
                File.Delete(file);
            }
            File.Delete(Path.Combine(Dir, "DataBase.xml"));
            File.Delete(Device);
            ClearLog();
            Messages.Clear();
            answers.Clear();
        }

        public static void ClearLog()
        {
            File.WriteAllText(Log, string.Empty);
        }

        public static string[] LogLines()
        {
            return File.Exists(Log) ? File.ReadAllLines(Log) : new string[0];
        }

        public static FrmMain Start(bool fresh = true)
        {
            if (fresh)
            {
                ResetData();
            }
            FrmMain frm = new FrmMain();
            frm.Show();
            Pump(300);
            return frm;
        }

        /// <summary>
        /// Ends the reading thread as Shutdown does and drops the window.
        /// </summary>
        public static void Stop(FrmMain frm)
        {
            frm._myHid.endthread = true;
            if (frm._myHid.myThread != null)
            {
                frm._myHid.myThread.Join();
            }
            frm.Dispose();
            Pump(100);
        }

        public static void Pump(int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            do
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            while (DateTime.Now < end);
        }

        public static void AppendReport(byte buttons)
        {
            using (FileStream stream = new FileStream(Device, FileMode.Append))
            {
                stream.Write(new byte[] { 0, buttons, 0, 0, 0, 0, 0, 0 }, 0, 8);
            }
        }

        /// <summary>
        /// The next dialog of type T that is shown modally is handed to action (which should close
        /// it). Every QQMessageBox not otherwise answered is recorded in Messages and answered OK.
        /// </summary>
        public static void Answer<T>(Action<T> action) where T : Form
        {
            answers.Add(new KeyValuePair<Type, Action<Form>>(typeof(T), f => action((T)f)));
            if (dialogTimer == null)
            {
                dialogTimer = new System.Windows.Forms.Timer();
                dialogTimer.Interval = 50;
                dialogTimer.Tick += (s, e) => AnswerOpenDialogs();
                dialogTimer.Start();
            }
        }

        /// <summary>
        /// The next file dialog opens fileName, as if typed into its name box.
        /// </summary>
        public static void AnswerFileDialog(string fileName)
        {
            Answer<Form>(dialog =>
            {
                List<Control> controls = new List<Control>();
                for (int i = -1; i < controls.Count; i++)
                {
                    controls.AddRange((i < 0 ? dialog : controls[i]).Controls.Cast<Control>());
                }
                controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = fileName;
                controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
            });
        }

        public static void AnswerMessages(DialogResult result)
        {
            Answer<QQMessageBox>(box =>
            {
                Messages.Add(string.Join(" ", box.Controls.OfType<Label>().Select(l => l.Text)));
                box.DialogResult = result;
            });
        }

        private static void AnswerOpenDialogs()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!form.Modal || !form.Visible || form.Tag as string == "answered")
                {
                    continue;
                }
                int index = answers.FindIndex(a => a.Key.IsInstanceOfType(form));
                if (index >= 0)
                {
                    Action<Form> action = answers[index].Value;
                    if (!(form is QQMessageBox))
                    {
                        answers.RemoveAt(index);
                    }
                    form.Tag = "answered";
                    // Run after the tick returns, so the timer keeps answering dialogs that the
                    // action itself opens.
                    form.BeginInvoke(action, form);
                }
            }
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        /// <summary>
        /// Calls a private event handler or method of the program's own classes, as the control
        /// it is wired to would.
        /// </summary>
        public static object Call(object owner, string name, params object[] args)
        {
            Type type = owner.GetType();
            MethodInfo method = null;
            while (method == null && type != null)
            {
                method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                type = type.BaseType;
            }
            return method.Invoke(owner, args);
        }

        public static object CallStatic(Type type, string name, params object[] args)
        {
            return type.GetMethod(name, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).Invoke(null, args);
        }

        public static object Click(object owner, string handler)
        {
            return Call(owner, handler, owner, EventArgs.Empty);
        }
    }
}
