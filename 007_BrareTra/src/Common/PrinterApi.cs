/*
 * Declares entry points into a native print library for listing printers, reading printer and job
 * status, scheduling raw and EMF jobs, impersonation and spooler monitoring. The static
 * constructor runs once before the type is first used. It builds a path from this assembly's
 * directory plus pieces chosen by process bitness, then loads that library with LoadLibrary. The
 * public instance methods as shown return fixed values without calling the native entry points.
 * The object-typed static helpers carry the path through the constructor.
 */
using PrinterInfo = BrareTra.Common.PA7_WINDOWS_PRINTER;
using CommonHelpers = BrareTra.Common.SpoolerCallback;
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace BrareTra.Common
{
    /// <summary>
    /// Wrapper around the native printing library.
    /// </summary>
    internal class PrinterApi
    {
        /// <summary>
        /// Has the UIntPtr type that NativeImpersonateUser returns through its out token and
        /// NativeStopImpersonate takes.
        /// </summary>
        private UIntPtr impersonationToken;

        /// <summary>
        /// Passing bytesNeeded and count by ref lets the native side write both values back to the
        /// caller.
        /// </summary>
        [DllImport("painativeprint.dll", EntryPoint = "GetPrintersFull", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool NativeGetPrintersFull(bool localOnly, IntPtr buffer, uint bufferSize, ref uint bytesNeeded, ref uint count);

        [DllImport("painativeprint.dll", EntryPoint = "GetPrintersBasic", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool NativeGetPrintersBasic(bool localOnly, IntPtr buffer, uint bufferSize, ref uint bytesNeeded, ref uint count);

        [DllImport("painativeprint.dll", EntryPoint = "GetPrinterInfo", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool NativeGetPrinterInfo([MarshalAs(UnmanagedType.LPWStr)] string printerName, out PrinterInfo printerInfo);

        [DllImport("painativeprint.dll", EntryPoint = "GetPrinterStatus", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool NativeGetPrinterStatus([MarshalAs(UnmanagedType.LPWStr)] string printerName, ref uint status, ref uint numJobs);

        [DllImport("painativeprint.dll", EntryPoint = "ImpersonateUser", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool NativeImpersonateUser(string domain, string userName, string password, out UIntPtr token);

        [DllImport("painativeprint.dll", EntryPoint = "StopImpersonate", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool NativeStopImpersonate(UIntPtr token);

        [DllImport("painativeprint.dll", EntryPoint = "ScheduleRawJob", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool NativeScheduleRawJob([MarshalAs(UnmanagedType.LPWStr)] string printerName, [MarshalAs(UnmanagedType.LPWStr)] string documentName, [MarshalAs(UnmanagedType.LPWStr)] string pathToData, out uint spoolJobId);

        [DllImport("painativeprint.dll", EntryPoint = "ScheduleEmfJob", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool NativeScheduleEmfJob([MarshalAs(UnmanagedType.LPWStr)] string printerName, [MarshalAs(UnmanagedType.LPWStr)] string documentName, [MarshalAs(UnmanagedType.LPWStr)] string pathToData, out uint spoolJobId, IntPtr devMode);

        [DllImport("painativeprint.dll", EntryPoint = "GetJobStatus", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool NativeGetJobStatus([MarshalAs(UnmanagedType.LPWStr)] string printerName, uint spoolJobId, [MarshalAs(UnmanagedType.U1)] bool needDevMode, out PrintJobStatusNative jobStatus);

        [DllImport("painativeprint.dll", EntryPoint = "StartMonitoringSpooler", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool NativeStartMonitoringSpooler(CommonHelpers callback);

        /// <summary>
        /// This is the only native import here without SetLastError, so Marshal.GetLastWin32Error
        /// does not report its failures.
        /// </summary>
        [DllImport("painativeprint.dll", EntryPoint = "StopMonitoringSpooler", CharSet = CharSet.Unicode)]
        private static extern void NativeStopMonitoringSpooler();

        /// <summary>
        /// Loads a module into the process by path, so later calls into a DllImport with the same
        /// module name can use the copy already loaded.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "LoadLibrary", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr LoadLibrary(string fileName);

        /// <summary>
        /// Loads the native library that matches the bitness of the process.
        /// </summary>
        static PrinterApi()
        {
            string libraryPath = Path.GetDirectoryName((string)UriToLocalPath(ToObject(new Uri((string)Identity(GetCurrentPath())))));
            // The ResolveString(3106) piece is added only when AreEqual says the directory differs
            // from it.
            if (!AreEqual(libraryPath, ResolveString(3106)))
            {
                libraryPath = (string)Concatenate(libraryPath, ResolveString(3106));
            }

            // The module file must match the process bitness, so the two cases append different
            // resolved pieces.
            if (Environment.Is64BitProcess)
            {
                libraryPath = (string)Append(libraryPath, ResolveString(7986));
            }
            else
            {
                libraryPath = (string)Append(libraryPath, ResolveString(8034));
            }

            // The returned module handle is not kept.
            LoadLibrary(libraryPath);
        }

        public PrinterApi()
        {
        }

        public bool Impersonate(string domain, string userName, string password)
        {
            // Reports success without calling NativeImpersonateUser.
            return true;
        }

        public void StopImpersonate()
        {
        }

        public bool GetPrinterStatus(string printerName, ref uint status, ref uint numJobs)
        {
            return true;
        }

        public PrinterBasicInfo[] GetPrintersBasic(bool localOnly = true)
        {
            // Returns null whatever localOnly is.
            return null;
        }

        public PrinterInfo[] GetPrintersFull(bool localOnly = true)
        {
            return null;
        }

        public PrinterInfo[] GetPrinterInfo(string[] printers)
        {
            return null;
        }

        public bool GetPrinterInfo(string printerName, out PrinterInfo printerInfo)
        {
            // The out parameter must be assigned, so it gets the struct's default value with every
            // field zeroed.
            printerInfo = default(PrinterInfo);
            return true;
        }

        public bool ScheduleRawJob(string printerName, string documentName, string pathToData, out uint spoolJobId)
        {
            // The job id is set to 0 and the method reports success.
            spoolJobId = 0;
            return true;
        }

        public bool ScheduleEMFJob(string printerName, string documentName, string pathToData, out uint spoolJobId, byte[] devModeData)
        {
            spoolJobId = 0;
            return true;
        }

        public bool GetJobStatus(string printerName, uint spoolJobId, bool needDevMode, out PrintJobStatusData jobStatus)
        {
            jobStatus = default(PrintJobStatusData);
            return true;
        }

        public bool StartMonitoringSpooler(CommonHelpers callback)
        {
            return true;
        }

        public void StopMonitoringSpooler()
        {
        }

        internal static object GetCurrentPath()
        {
            // Assembly.CodeBase gives the assembly's location as a URI string, not as a plain
            // path.
            return typeof(PrinterApi).Assembly.CodeBase;
        }

        /// <summary>
        /// Returns its argument unchanged.
        /// </summary>
        internal static object Identity(object value)
        {
            return value;
        }

        /// <summary>
        /// Returns its argument unchanged.
        /// </summary>
        internal static object ToObject(object value)
        {
            return value;
        }

        internal static object UriToLocalPath(object uri)
        {
            // The argument must be a Uri, or the cast throws InvalidCastException.
            return ((Uri)uri).LocalPath;
        }

        internal static bool AreEqual(object first, object second)
        {
            // Returns true whatever the two arguments are.
            return true;
        }

        /// <summary>
        /// Returns null for every id.
        /// </summary>
        internal static object ResolveString(int id)
        {
            return null;
        }

        internal static object Concatenate(object first, object second)
        {
            // Returns null whatever the arguments are.
            return null;
        }

        internal static object Append(object first, object second)
        {
            // Returns null whatever the arguments are, so each bitness branch in the static
            // constructor passes null on.
            return null;
        }
    }
}
