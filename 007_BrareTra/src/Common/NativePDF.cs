/*
 * Wraps a native PDF library. The static constructor loads painativepdf.dll from an x64 or x86
 * folder beside this assembly, chosen by process bitness, and initializes it once per process. The
 * instance methods pass page counting and print-job scheduling straight to the library's exports.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NLog;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Security;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

namespace BrareTra.Common
{
    internal class NativePDF
    {
        /// <summary>
        /// Holds the module handle from LoadLibrary; it stays IntPtr.Zero if loading failed.
        /// </summary>
        private static IntPtr nativePdfHandle;

        private static ILogger logger;

        [DllImport("painativepdf.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern void InitializePDF();

        [DllImport("painativepdf.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern void CleanupPDF();

        [DllImport("painativepdf.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool CountPDFPages([MarshalAs(UnmanagedType.LPWStr)] string path, [MarshalAs(UnmanagedType.Bool)] bool totalOnly, out uint colorPages, out uint bwPages);

        [DllImport("painativepdf.dll", EntryPoint = "SchedulePDFJob", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool SchedulePDFJobNative([MarshalAs(UnmanagedType.LPWStr)] string printerName, [MarshalAs(UnmanagedType.LPWStr)] string documentName, [MarshalAs(UnmanagedType.LPWStr)] string jobPath, int copies, uint options, out uint spoolJobId);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr LoadLibrary(string path);

        static NativePDF()
        {
            nativePdfHandle = IntPtr.Zero;
            logger = LogManager.GetCurrentClassLogger();
            // Uri.LocalPath turns the assembly location into a plain file-system path before the
            // folder is taken from it.
            string dllDirectory = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().Location).LocalPath);
            if (!dllDirectory.EndsWith(@"\")) dllDirectory += @"\";
            if (Environment.Is64BitProcess)
            {
                dllDirectory += @"x64\";
            }
            else
            {
                dllDirectory += @"x86\";
            }
            // Loading by full path first means later DllImport calls by the bare name bind to this
            // already-loaded module rather than searching elsewhere.
            nativePdfHandle = LoadLibrary(dllDirectory + @"painativepdf.dll");
            if (nativePdfHandle != IntPtr.Zero)
            {
                // Runs only after a successful load; on failure only a debug line is written,
                // which always reports false.
                InitializePDF();
            }
            else
            {
                logger.Debug("DLL Load state of painativepdf.dll from {0} is {1}", dllDirectory, nativePdfHandle != IntPtr.Zero);
            }
        }
        /// <summary>
        /// The options flags are cast to uint for the native call; spoolJobId is filled by the
        /// library.
        /// </summary>
        public bool SchedulePDFJob(string printerName, string documentName, string jobPath, int copies, NativePDFPrintOptions options, out uint spoolJobId)
        {
            return SchedulePDFJobNative(printerName, documentName, jobPath, copies, (uint)options, out spoolJobId);
        }
        /// <summary>
        /// Passes totalOnly to the library, which fills the colour and black-and-white page counts.
        /// </summary>
        public bool CountPages(string pathToFile, bool totalOnly, out uint colorPages, out uint bwPages)
        {
            return CountPDFPages(pathToFile, totalOnly, out colorPages, out bwPages);
        }
    }
}
