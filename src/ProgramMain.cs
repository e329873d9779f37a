/*
 * Keeps one copy of the application running. Main starts FrmMain only when RunningInstance finds
 * no other process from the same executable. Otherwise it brings that process's window forward and
 * posts a button message to the window titled GME602R.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using HIDClass;

namespace OBTAFEN
{
	/// <summary>
	/// 메인- 
	/// </summary>
	internal static class ProgramMain
	{
		/// <summary>
		/// 해당 응용 프로그램의 주 진입점입니다.
		/// </summary>
		[STAThread]
		internal static void Main()
		{

			Process Instance = RunningInstance();

			if (Instance == null)
			{
				Application.Run(new FrmMain());
			}
			else
			{
				HandleRunningInstance(Instance);

				IntPtr _hWnd = FileIO.FindWindow(null, "GME602R");
				FileIO.PostMessage(_hWnd, MyHID.WM_BUTTON, 0x0000, 101);
			}

		}
		public static Process RunningInstance()
		{
			try
			{
				Process current = Process.GetCurrentProcess();
				Process[] processes = Process.GetProcessesByName(current.ProcessName);
				foreach (Process proc in processes)
				{
					// Skips the current process, which always appears among processes with its own
					// name.
					if (proc.Id != current.Id)
					{
						// Slashes are normalized before comparing with the module path, so
						// same-named processes from other executables are not matched.
						if (Assembly.GetExecutingAssembly().Location.Replace("/", "\\") == proc.MainModule.FileName)
						{
							return proc;
						}
					}
				}

				return null;
			}
			catch (Exception)
			{
				return null;
			}

		}
		public static void HandleRunningInstance(Process instance)
		{
			FileIO.ShowWindowAsync(instance.MainWindowHandle, 1);
			FileIO.SetForegroundWindow(instance.MainWindowHandle);
		}
	}
}
