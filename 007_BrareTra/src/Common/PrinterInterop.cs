using PrinterInfo = BrareTra.Common.PA7_WINDOWS_PRINTER;
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Linq;

namespace BrareTra.Common
{
    /// <summary>
    /// Provides access to spool-related functionality from gardevex.dll.
    /// </summary>
    class PrinterInterop
    {
        /// <summary>
        /// Token handed out by the native ImpersonateUser call; StopImpersonate takes the same
        /// value back, so it must be kept until impersonation ends.
        /// </summary>
        nuint impersonationToken;

        /// <summary>
        /// SetLastError lets Marshal.GetLastWin32Error report the native cause whenever one of
        /// these entry points returns false.
        /// </summary>
        [DllImport("gardevex.dll", EntryPoint = "GetPrintersFull", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool NativeGetPrintersFull(bool p0, nint p1, uint p2, ref uint p3, ref uint p4);

        [DllImport("gardevex.dll", EntryPoint = "GetPrintersBasic", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool NativeGetPrintersBasic(bool p0, nint p1, uint p2, ref uint p3, ref uint p4);

        [DllImport("gardevex.dll", EntryPoint = "GetPrinterInfo", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool NativeGetPrinterInfo([MarshalAs(UnmanagedType.LPWStr)] string p0, out PrinterInfo p1);

        [DllImport("gardevex.dll", EntryPoint = "GetPrinterStatus", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool NativeGetPrinterStatus([MarshalAs(UnmanagedType.LPWStr)] string p0, ref uint p1, ref uint p2);

        [DllImport("gardevex.dll", EntryPoint = "ImpersonateUser", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool NativeImpersonateUser(string p0, string p1, string p2, out nuint p3);

        [DllImport("gardevex.dll", EntryPoint = "StopImpersonate", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool NativeStopImpersonate(nuint p0);

        [DllImport("gardevex.dll", EntryPoint = "ScheduleRawJob", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool NativeScheduleRawJob([MarshalAs(UnmanagedType.LPWStr)] string p0, [MarshalAs(UnmanagedType.LPWStr)] string p1, [MarshalAs(UnmanagedType.LPWStr)] string p2, out uint p3);

        [DllImport("gardevex.dll", EntryPoint = "ScheduleEMFJob", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool NativeScheduleEmfJob([MarshalAs(UnmanagedType.LPWStr)] string p0, [MarshalAs(UnmanagedType.LPWStr)] string p1, [MarshalAs(UnmanagedType.LPWStr)] string p2, out uint p3, nint p4);

        /// <summary>
        /// U1 marshals the flag as a single byte instead of the default four-byte Win32 BOOL, so it
        /// must match the native parameter width.
        /// </summary>
        [DllImport("gardevex.dll", EntryPoint = "GetJobStatus", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool NativeGetJobStatus([MarshalAs(UnmanagedType.LPWStr)] string p0, uint p1, [MarshalAs(UnmanagedType.U1)] bool p2, out PrintJobStatusInterop p3);

        /// <summary>
        /// The native side keeps this delegate after the call returns, so the caller must hold a
        /// reference to it until StopMonitoringSpooler; otherwise the garbage collector can free it
        /// while callbacks still arrive.
        /// </summary>
        [DllImport("gardevex.dll", EntryPoint = "StartMonitoringSpooler", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool NativeStartMonitoringSpooler(SpoolerCallback p0);

        [DllImport("gardevex.dll", EntryPoint = "StopMonitoringSpooler", CharSet = CharSet.Unicode)]
        private static extern void NativeStopMonitoringSpooler();

        /// <summary>
        /// Loading gardevex.dll here by full path means the later DllImport calls bind to this
        /// already-loaded module instead of searching the default DLL paths.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "LoadLibrary", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern nint LoadLibrary([MarshalAs(UnmanagedType.LPWStr)] string p0);

        /// <summary>
        /// Runs once before any member is used, so the library is loaded before the first
        /// gardevex.dll call.
        /// </summary>
        static PrinterInterop()
        {
            // The base location is built from a Uri and then unescaped, so percent-encoded
            // characters become plain path characters.
            string location = (string)BoxString(Uri.UnescapeDataString((string)CastToObject(new Uri((string)WrapObject(GetCodeBase())))));
            // The suffix is appended only when the comparison fails, so it is not added twice.
            if (!AreEqual(location, BoxInt(3106)))
            {
                location = (string)ConcatObjects(location, BoxInt(3106));
            }
            // Only one of the two path endings is used, chosen by IsAvailable.
            if (IsAvailable())
            {
                location = (string)AppendObject(location, BoxInt(7986));
            }
            else
            {
                location = (string)AppendObject(location, BoxInt(8034));
            }
            // The returned handle is not checked, so a failed load shows up only as an error on
            // the first native call.
            LoadLibrary(location);
        }
        /// <summary>
        /// Begin impersonating a user.
        /// </summary>
        /// <param name="domain">Domain.</param>
        /// <param name="userName">User name.</param>
        /// <param name="password">Password.</param>
        /// <returns>True on success, false on error.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Impersonate(string domain, string userName, string password)
        {
            // Returns true without calling the native entry point or setting the impersonation
            // token.
            return true;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StopImpersonate()
        {
        }

        /// <summary>
        /// Get the instantaneous status of a printer queue.
        /// </summary>
        /// <param name="printerName">Printer name.</param>
        /// <param name="status">Out parameter that will be filled with status (spool status constants).</param>
        /// <param name="numJobs">Out parameter that will be filled with the number of waiting jobs.</param>
        /// <returns>True on success, false on error.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool GetPrinterStatus(string printerName, ref uint status, ref uint numJobs)
        {
            // Returns true and leaves status and numJobs exactly as the caller passed them.
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PrinterBasicDetails[] GetPrintersBasic(bool localOnly = true)
        {
            // Returns null for either value of localOnly, so callers must handle a null array.
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PrinterInfo[] GetPrintersFull(bool localOnly = true)
        {
            // Returns null for either value of localOnly, so callers must handle a null array.
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PrinterInfo[] GetPrinterInfo(string[] printers)
        {
            // Returns null whatever printer names are passed.
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool GetPrinterInfo(string printerName, out PrinterInfo printerInfo)
        {
            // The out parameter must be assigned before returning, so it gets the default value of
            // PrinterInfo.
            printerInfo = default(PrinterInfo);
            return true;
        }

        /// <summary>
        /// Create a spool job from raw bytes.
        /// </summary>
        /// <param name="printerName">Printer name.</param>
        /// <param name="documentName">Document name (e.g. filename).</param>
        /// <param name="pathToData">Full path to the data to print, which must match the data type.</param>
        /// <param name="spoolJobId">Out parameter that will be filled with the spool job id, assigned by Windows, for later use.</param>
        /// <returns>True on success, false on error.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ScheduleRawJob(string printerName, string documentName, string pathToData, out uint spoolJobId)
        {
            // A job id of zero is reported together with success.
            spoolJobId = 0;
            return true;
        }

        /// <summary>
        /// Create a spool job from an EMF.
        /// </summary>
        /// <param name="printerName">Printer name.</param>
        /// <param name="documentName">Document name (e.g. filename).</param>
        /// <param name="pathToData">Full path to the data to print, which must match the data type.</param>
        /// <param name="spoolJobId">Out parameter that will be filled with the spool job id, assigned by Windows, for later use.</param>
        /// <param name="devModeData">An optional DEVMODE structure to use for this job.</param>
        /// <returns>True on success, false on error.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ScheduleEMFJob(string printerName, string documentName, string pathToData, out uint spoolJobId, Byte[] devModeData)
        {
            // devModeData is not read here, so passing null or an array gives the same result.
            spoolJobId = 0;
            return true;
        }

        /// <summary>
        /// Ask for status information about a job.
        /// </summary>
        /// <param name="printerName">Printer name.</param>
        /// <param name="spoolJobId">Spool job ID (obtained from Schedule* functions).</param>
        /// <param name="needDevMode">True if you need the DEVMODE structure filled, false if not.</param>
        /// <param name="jobStatus">Out parameter that will be filled with a JobStatus structure.</param>
        /// <returns>True on success, false on error.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool GetJobStatus(string printerName, uint spoolJobId, bool needDevMode, out PrintJobStatusRecord jobStatus)
        {
            // Returns a default record whatever the printer, job id or needDevMode flag.
            jobStatus = default(PrintJobStatusRecord);
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool StartMonitoringSpooler(SpoolerCallback callback)
        {
            // The callback is not stored or passed to native code.
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StopMonitoringSpooler()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCodeBase()
        {
            return typeof(PrinterInterop).Assembly.CodeBase;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object WrapObject(object value)
        {
            return value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CastToObject(object value)
        {
            return ((Uri)value).AbsolutePath;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object BoxString(object value)
        {
            return value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object BoxInt(int value)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AreEqual(object first, object second)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatObjects(object first, object second)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsAvailable()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AppendObject(object first, object second)
        {
            return null;
        }
    }
}
