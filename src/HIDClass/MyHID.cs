using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32.SafeHandles;

namespace HIDClass
{
    /// <summary>
    /// The link to the device. It finds and opens the device by its vendor and product id, follows
    /// its arrival and removal through WM_DEVICECHANGE, writes output reports, and reads input
    /// reports on a background thread. Each change of a button bit in byte 1 of a report (0x01
    /// middle, 0x02 G1, 0x04 G2) is posted to frmMainHandle as message 0x0465, wParam 1 on press
    /// and 0 on release, lParam the bit.
    /// </summary>
    public class MyHID
    {
        #region const

        /// <summary>
        /// Vendor id of the device. Placeholder: the real id is not known yet.
        /// </summary>
        public const ushort VendorId = 0x1234;
        /// <summary>
        /// Product id of the device. Placeholder: the real id is not known yet.
        /// </summary>
        public const ushort ProductId = 0x5678;

        /// <summary>
        /// Message posted for a button change: WM_USER + 101.
        /// </summary>
        public const int WM_BUTTON = 0x0465;
        /// <summary>
        /// The button bits in byte 1 of an input report: middle, G1 and G2.
        /// </summary>
        public static readonly byte[] ButtonBits = new byte[] { 0x01, 0x02, 0x04 };

        private const int WM_DEVICECHANGE = 0x0219;
        private const int DBT_DEVICEARRIVAL = 0x8000;
        private const int DBT_DEVICEREMOVECOMPLETE = 0x8004;

        /// <summary>
        /// The reading thread waits at most this long at a time, so it sees endthread promptly.
        /// </summary>
        private const int ReadWaitMilliseconds = 50;

        #endregion

        #region field

        public IntPtr frmMainHandle = IntPtr.Zero;
        /// <summary>
        /// True only while the device is open.
        /// </summary>
        public bool myDeviceDetected = false;
        public Thread myThread = null;
        /// <summary>
        /// Set to end the reading thread; it stops within about ReadWaitMilliseconds.
        /// </summary>
        public volatile bool endthread = false;
        public SafeFileHandle hidHandle = null;
        public SafeFileHandle readHandle = null;
        public SafeFileHandle writeHandle = null;
        public IntPtr deviceNotificationHandle = IntPtr.Zero;
        public DeviceManagement MyDeviceManagement = new DeviceManagement();

        /// <summary>
        /// Guards the handles, the report lengths and myDeviceDetected, which the window thread and
        /// the reading thread both change.
        /// </summary>
        private readonly object deviceLock = new object();
        private Guid hidGuid = Guid.Empty;
        private string myDevicePathName = null;
        private int inputReportLength = 0;
        private int outputReportLength = 0;
        /// <summary>
        /// Counts the opens, so the reading thread notices a device that was replaced.
        /// </summary>
        private int deviceGeneration = 0;

        private enum ReadStatus
        {
            Report,
            Cancelled,
            Failed
        }

        #endregion

        #region device

        /// <summary>
        /// Called once at load, after frmMainHandle is set: opens the device if it is present,
        /// registers the window for device notifications and starts the reading thread.
        /// </summary>
        public void ExitfindMyDevice()
        {
            FileIO.HidD_GetHidGuid(ref hidGuid);
            FindTheHid();
            if (deviceNotificationHandle == IntPtr.Zero)
            {
                MyDeviceManagement.RegisterForDeviceNotifications(frmMainHandle, hidGuid, ref deviceNotificationHandle);
            }
            if (myThread == null)
            {
                endthread = false;
                myThread = new Thread(ReadThread);
                myThread.IsBackground = true;
                myThread.Name = "HID input reports";
                myThread.Start();
            }
        }

        /// <summary>
        /// Handles WM_DEVICECHANGE. On an arrival the device is looked for and opened; on a removal
        /// it is closed when its interface is no longer present. Other messages are ignored.
        /// </summary>
        public void OnDeviceChange(Message m)
        {
            if (m.Msg != WM_DEVICECHANGE)
            {
                return;
            }
            int eventType = m.WParam.ToInt32();
            if (eventType == DBT_DEVICEARRIVAL)
            {
                if (!myDeviceDetected)
                {
                    FindTheHid();
                }
            }
            else if (eventType == DBT_DEVICEREMOVECOMPLETE)
            {
                // Any HID interface may have gone, so the device is closed only when its own
                // interface is missing from the present ones.
                if (myDeviceDetected && !IsDevicePresent())
                {
                    CloseDevice(null);
                }
            }
        }

        /// <summary>
        /// Tries every present HID interface and keeps the first with our vendor and product id
        /// that opens for reading and writing.
        /// </summary>
        private bool FindTheHid()
        {
            if (hidGuid == Guid.Empty)
            {
                FileIO.HidD_GetHidGuid(ref hidGuid);
            }
            foreach (string path in MyDeviceManagement.FindDevicePaths(hidGuid))
            {
                if (OpenDevice(path))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True while the opened device's interface is among the present HID interfaces.
        /// </summary>
        private bool IsDevicePresent()
        {
            string path = myDevicePathName;
            if (path == null)
            {
                return false;
            }
            foreach (string present in MyDeviceManagement.FindDevicePaths(hidGuid))
            {
                if (string.Equals(present, path, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Opens one interface: a handle without access for the attributes and capabilities, an
        /// overlapped handle for input reports and a handle for output reports. Returns false, with
        /// nothing left open, when it is not our device.
        /// </summary>
        private bool OpenDevice(string path)
        {
            const uint share = FileIO.FILE_SHARE_READ | FileIO.FILE_SHARE_WRITE;
            SafeFileHandle handle = FileIO.CreateFile(path, 0, share, IntPtr.Zero, FileIO.OPEN_EXISTING, 0, IntPtr.Zero);
            if (handle.IsInvalid)
            {
                return false;
            }

            FileIO.HIDD_ATTRIBUTES attributes = new FileIO.HIDD_ATTRIBUTES();
            attributes.Size = Marshal.SizeOf(attributes);
            FileIO.HIDP_CAPS caps;
            if (!FileIO.HidD_GetAttributes(handle, ref attributes)
                || attributes.VendorID != VendorId
                || attributes.ProductID != ProductId
                || !GetCapabilities(handle, out caps))
            {
                handle.Close();
                return false;
            }

            SafeFileHandle reader = FileIO.CreateFile(path, FileIO.GENERIC_READ, share, IntPtr.Zero, FileIO.OPEN_EXISTING, FileIO.FILE_FLAG_OVERLAPPED, IntPtr.Zero);
            SafeFileHandle writer = FileIO.CreateFile(path, FileIO.GENERIC_WRITE, share, IntPtr.Zero, FileIO.OPEN_EXISTING, 0, IntPtr.Zero);
            if (reader.IsInvalid || writer.IsInvalid)
            {
                reader.Close();
                writer.Close();
                handle.Close();
                return false;
            }

            lock (deviceLock)
            {
                hidHandle = handle;
                readHandle = reader;
                writeHandle = writer;
                inputReportLength = caps.InputReportByteLength;
                outputReportLength = caps.OutputReportByteLength;
                myDevicePathName = path;
                deviceGeneration++;
                myDeviceDetected = true;
            }
            return true;
        }

        /// <summary>
        /// Reads the report lengths from the preparsed data. An input report must hold at least
        /// the report id and the button byte.
        /// </summary>
        private static bool GetCapabilities(SafeFileHandle handle, out FileIO.HIDP_CAPS caps)
        {
            caps = new FileIO.HIDP_CAPS();
            IntPtr preparsedData = IntPtr.Zero;
            if (!FileIO.HidD_GetPreparsedData(handle, ref preparsedData))
            {
                return false;
            }
            try
            {
                return FileIO.HidP_GetCaps(preparsedData, ref caps) == FileIO.HIDP_STATUS_SUCCESS
                    && caps.InputReportByteLength >= 2;
            }
            finally
            {
                FileIO.HidD_FreePreparsedData(preparsedData);
            }
        }

        /// <summary>
        /// Closes the device's handles and clears myDeviceDetected. With a failedReader, only when
        /// that read handle is still the current one, so a late failure of an old handle does not
        /// close a device opened since.
        /// </summary>
        private void CloseDevice(SafeFileHandle failedReader)
        {
            lock (deviceLock)
            {
                if (failedReader != null && !ReferenceEquals(failedReader, readHandle))
                {
                    return;
                }
                CloseSafeHandle(ref hidHandle);
                CloseSafeHandle(ref readHandle);
                CloseSafeHandle(ref writeHandle);
                myDevicePathName = null;
                inputReportLength = 0;
                outputReportLength = 0;
                myDeviceDetected = false;
            }
        }

        private static void CloseSafeHandle(ref SafeFileHandle handle)
        {
            if (handle != null)
            {
                if (!handle.IsInvalid)
                {
                    handle.Close();
                }
                handle = null;
            }
        }

        #endregion

        #region reports

        /// <summary>
        /// Writes one output report. The data is copied into a report of the device's output
        /// length (zero-padded or cut). Returns false when the device is not open or the write
        /// fails.
        /// </summary>
        public bool SetDataOut(byte[] data)
        {
            if (data == null)
            {
                return false;
            }
            lock (deviceLock)
            {
                if (!myDeviceDetected || writeHandle == null || writeHandle.IsInvalid || writeHandle.IsClosed)
                {
                    return false;
                }
                int length = outputReportLength > 0 ? outputReportLength : data.Length;
                byte[] report = new byte[length];
                Array.Copy(data, report, Math.Min(data.Length, length));
                int written = 0;
                return FileIO.WriteFile(writeHandle, report, report.Length, ref written, IntPtr.Zero) && written == length;
            }
        }

        /// <summary>
        /// The reading thread. While the device is open it reads input reports and posts the button
        /// changes; when a read fails because the device is gone, it closes the device. Buttons
        /// still held when the device is lost or replaced are posted as released.
        /// </summary>
        private void ReadThread()
        {
            IntPtr eventHandle = FileIO.CreateEvent(IntPtr.Zero, true, false, null);
            IntPtr overlapped = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(NativeOverlapped)));
            IntPtr buffer = IntPtr.Zero;
            int bufferLength = 0;
            byte buttons = 0;
            int generation = 0;
            try
            {
                while (!endthread)
                {
                    SafeFileHandle handle = null;
                    int length = 0;
                    int current;
                    lock (deviceLock)
                    {
                        if (myDeviceDetected)
                        {
                            handle = readHandle;
                            length = inputReportLength;
                        }
                        current = deviceGeneration;
                    }
                    if (handle == null || current != generation)
                    {
                        buttons = PostButtonChanges(buttons, 0);
                        generation = current;
                    }
                    if (handle == null)
                    {
                        Thread.Sleep(ReadWaitMilliseconds);
                        continue;
                    }
                    if (length > bufferLength)
                    {
                        if (buffer != IntPtr.Zero)
                        {
                            Marshal.FreeHGlobal(buffer);
                        }
                        buffer = Marshal.AllocHGlobal(length);
                        bufferLength = length;
                    }

                    int count;
                    ReadStatus status = ReadInputReport(handle, eventHandle, overlapped, buffer, length, out count);
                    if (status == ReadStatus.Report)
                    {
                        if (count >= 2)
                        {
                            byte bits = (byte)(Marshal.ReadByte(buffer, 1) & 0x07);
                            buttons = PostButtonChanges(buttons, bits);
                        }
                    }
                    else if (status == ReadStatus.Failed)
                    {
                        buttons = PostButtonChanges(buttons, 0);
                        CloseDevice(handle);
                    }
                    else if (!endthread)
                    {
                        Thread.Sleep(ReadWaitMilliseconds);
                    }
                }
            }
            finally
            {
                Marshal.FreeHGlobal(overlapped);
                if (buffer != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(buffer);
                }
                if (eventHandle != IntPtr.Zero)
                {
                    FileIO.CloseHandle(eventHandle);
                }
            }
        }

        /// <summary>
        /// One overlapped read. It waits in slices of ReadWaitMilliseconds and cancels the read when
        /// endthread is set. The handle is kept open (DangerousAddRef) while the read is pending, so
        /// a Close from the window thread waits for it.
        /// </summary>
        private ReadStatus ReadInputReport(SafeFileHandle handle, IntPtr eventHandle, IntPtr overlapped, IntPtr buffer, int length, out int count)
        {
            count = 0;
            bool added = false;
            try
            {
                handle.DangerousAddRef(ref added);
            }
            catch (ObjectDisposedException)
            {
                return ReadStatus.Failed;
            }
            try
            {
                IntPtr file = handle.DangerousGetHandle();
                NativeOverlapped state = new NativeOverlapped();
                state.EventHandle = eventHandle;
                Marshal.StructureToPtr(state, overlapped, false);

                if (!FileIO.ReadFile(file, buffer, length, IntPtr.Zero, overlapped)
                    && Marshal.GetLastWin32Error() != FileIO.ERROR_IO_PENDING)
                {
                    return ReadStatus.Failed;
                }
                while (true)
                {
                    uint wait = FileIO.WaitForSingleObject(eventHandle, ReadWaitMilliseconds);
                    if (wait == FileIO.WAIT_OBJECT_0)
                    {
                        break;
                    }
                    if (wait != FileIO.WAIT_TIMEOUT || endthread)
                    {
                        FileIO.CancelIo(file);
                        break;
                    }
                }
                // After a cancel the read may still have completed with a report, which is kept.
                if (!FileIO.GetOverlappedResult(file, overlapped, ref count, true))
                {
                    return Marshal.GetLastWin32Error() == FileIO.ERROR_OPERATION_ABORTED ? ReadStatus.Cancelled : ReadStatus.Failed;
                }
                return ReadStatus.Report;
            }
            finally
            {
                if (added)
                {
                    handle.DangerousRelease();
                }
            }
        }

        /// <summary>
        /// Posts one message per button bit that differs between previous and current, in the
        /// order middle, G1, G2. Returns current.
        /// </summary>
        private byte PostButtonChanges(byte previous, byte current)
        {
            foreach (byte bit in ButtonBits)
            {
                if ((previous & bit) != (current & bit))
                {
                    bool pressed = (current & bit) != 0;
                    FileIO.PostMessage(frmMainHandle, WM_BUTTON, pressed ? 1 : 0, bit);
                }
            }
            return current;
        }

        #endregion
    }
}
