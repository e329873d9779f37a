using System;
using System.Runtime.InteropServices;

namespace OBTAFEN
{
    /// <summary>
    /// The Windows-API part of Common: the low-level keyboard hook used to record keys, and
    /// dragging a borderless window.
    /// </summary>
    public partial class Common
    {
        #region hook

        /// <summary>
        /// A low-level keyboard hook procedure. wParam is the key message, lParam points to a
        /// KeyMSG.
        /// </summary>
        public delegate int HookProc(int nCode, int wParam, IntPtr lParam);

        /// <summary>
        /// The start of KBDLLHOOKSTRUCT. flags has 0x01 for an extended key, 0x10 for injected
        /// input and 0x80 for a release.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct KeyMSG
        {
            public int vkCode;
            public int scanCode;
            public int flags;
            public int time;
            public int dwExtraInfo;
        }

        public const int WM_KEYDOWN = 0x100;
        public const int WM_KEYUP = 0x101;
        public const int WM_SYSKEYDOWN = 0x104;
        public const int WM_SYSKEYUP = 0x105;

        private const int WH_KEYBOARD_LL = 13;
        private const int WM_SYSCOMMAND = 0x0112;
        private const int SC_MOVE = 0xF010;
        private const int HTCAPTION = 0x0002;

        /// <summary>
        /// The installed procedure, kept here so the delegate is not collected while Windows can
        /// still call it. Shared by all Common instances, so any of them can remove the hook.
        /// </summary>
        private static HookProc _keyboardHookProc = null;
        private static IntPtr _keyboardHookHandle = IntPtr.Zero;
        private static readonly object _keyboardHookLock = new object();

        /// <summary>
        /// Installs proc as the low-level keyboard hook, replacing a hook installed before.
        /// Returns false when Windows refuses it.
        /// </summary>
        public bool InsertHook(HookProc proc)
        {
            lock (_keyboardHookLock)
            {
                RemoveKeyboardHook();
                IntPtr module = HookNativeMethods.GetModuleHandle(null);
                IntPtr hook = HookNativeMethods.SetWindowsHookEx(WH_KEYBOARD_LL, proc, module, 0);
                if (hook == IntPtr.Zero)
                {
                    return false;
                }
                _keyboardHookProc = proc;
                _keyboardHookHandle = hook;
                return true;
            }
        }

        /// <summary>
        /// Removes the keyboard hook. Does nothing when none is installed.
        /// </summary>
        public void UnInsertHook()
        {
            lock (_keyboardHookLock)
            {
                RemoveKeyboardHook();
            }
        }

        private static void RemoveKeyboardHook()
        {
            if (_keyboardHookHandle != IntPtr.Zero)
            {
                HookNativeMethods.UnhookWindowsHookEx(_keyboardHookHandle);
                _keyboardHookHandle = IntPtr.Zero;
                _keyboardHookProc = null;
            }
        }

        #endregion

        #region move

        /// <summary>
        /// Starts dragging a borderless window, as if its caption had been grabbed. Call it from a
        /// MouseDown handler.
        /// </summary>
        public void MoveForm(IntPtr handle)
        {
            HookNativeMethods.ReleaseCapture();
            HookNativeMethods.SendMessage(handle, WM_SYSCOMMAND, new IntPtr(SC_MOVE + HTCAPTION), IntPtr.Zero);
        }

        #endregion

        /// <summary>
        /// The user32 and kernel32 calls of this part.
        /// </summary>
        private static class HookNativeMethods
        {
            [DllImport("user32.dll", SetLastError = true)]
            public static extern IntPtr SetWindowsHookEx(int idHook, HookProc lpfn, IntPtr hMod, int dwThreadId);

            [DllImport("user32.dll", SetLastError = true)]
            public static extern bool UnhookWindowsHookEx(IntPtr hhk);

            [DllImport("kernel32.dll", EntryPoint = "GetModuleHandleW", CharSet = CharSet.Unicode, ExactSpelling = true)]
            public static extern IntPtr GetModuleHandle(string lpModuleName);

            [DllImport("user32.dll")]
            public static extern bool ReleaseCapture();

            [DllImport("user32.dll")]
            public static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);
        }
    }
}
