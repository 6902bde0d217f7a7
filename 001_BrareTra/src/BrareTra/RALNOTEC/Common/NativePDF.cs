/*
 * Loads a native PDF library once, the first time the class is used, and exposes page counting and
 * print-job scheduling from it. The static constructor builds a path next to the running assembly,
 * loads the 32- or 64-bit file with LoadLibrary and calls InitializePDF only when that load
 * returns a handle. The public instance methods pass their arguments straight to the imported
 * functions.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.IO;
using NLog;

namespace BrareTra.RALNOTEC.Common
{
    /// <summary>
    /// Provides access to native code executed via DllImport.  In this case it's
    /// to the belrovo.dll code.
    /// </summary>
    class NativePDF
    {
        /// <summary>
        /// Stays IntPtr.Zero when LoadLibrary fails, and that zero is what skips InitializePDF.
        /// </summary>
        private static IntPtr moduleHandle = IntPtr.Zero;
        private static readonly ILogger sLogger;

        static NativePDF()
        {
            NativePDF.moduleHandle = IntPtr.Zero;
            NativePDF.sLogger = LogManager.GetCurrentClassLogger();
            // CodeBase is a URI whose AbsolutePath keeps escapes such as %20 for spaces, so it is
            // unescaped before GetDirectoryName takes the folder that holds the assembly.
            string libraryPath = Path.GetDirectoryName(Uri.UnescapeDataString(new Uri(Assembly.GetExecutingAssembly().CodeBase).AbsolutePath));
            // ".dll" is appended only when the path neither ends in ".dll" nor names an existing
            // directory.
            if (!libraryPath.EndsWith(".dll") && !Directory.Exists(libraryPath))
            {
                libraryPath = libraryPath + ".dll";
            }
            // The bitness of the running process picks the file, so the file loaded always matches
            // the process architecture.
            if (!Environment.Is64BitProcess)
            {
                libraryPath = Path.Combine(libraryPath, "x86.dll");
            }
            else
            {
                libraryPath = Path.Combine(libraryPath, "belrovox64.dll");
            }
            // LoadLibrary returns zero on failure, and that is the only value checked here.
            NativePDF.moduleHandle = NativePDF.LoadLibrary(libraryPath);
            if (NativePDF.moduleHandle != IntPtr.Zero)
            {
                NativePDF.InitializePDF();
            }
            else
            {
                // The handle stays zero, and the public methods below still call into the imports
                // without checking it.
                NativePDF.sLogger.Warn("Failed to open native PDF.DLL", libraryPath);
            }
        }

        /// <summary>
        /// SetLastError lets callers read the native error through Marshal.GetLastWin32Error after
        /// each call.
        /// </summary>
        [DllImport("belrovo.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern void InitializePDF();

        [DllImport("belrovo.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern void CleanupPDF();

        [DllImport("belrovo.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool CountPDFPages([MarshalAs(UnmanagedType.LPWStr)] string pathToFile, bool totalOnly, out uint colorPages, out uint bwPages);

        [DllImport("belrovo.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool SchedulePDFJob([MarshalAs(UnmanagedType.LPWStr)] string printerName, [MarshalAs(UnmanagedType.LPWStr)] string documentName, [MarshalAs(UnmanagedType.LPWStr)] string jobPath, int copies, uint options, out uint spoolJobId);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr LoadLibrary(string dllName);

        /// <summary>
        /// Schedules a PDF print job with the options specified in <paramref name="options"/>.
        /// </summary>
        /// <param name="printerName"></param>
        /// <param name="documentName"></param>
        /// <param name="jobPath"></param>
        /// <param name="copies"></param>
        /// <param name="options"></param>
        /// <param name="spoolJobId"></param>
        /// <returns></returns>
        public bool SchedulePDFJob(string printerName, string documentName, string jobPath, int copies, NativePDFPrintOptions options, out uint spoolJobId)
        {
            // The enum is cast to uint, so the enum's numeric values are exactly the option bits
            // the native function receives.
            return SchedulePDFJob(printerName, documentName, jobPath, copies, (uint)options, out spoolJobId);
        }

        /// <summary>
        /// Use totalOnly to compute readonly CountPages
        /// </summary>
        /// <param name="pathToFile"></param>
        /// <param name="totalOnly"></param>
        /// <param name="colorPages"></param>
        /// <param name="bwPages"></param>
        /// <returns></returns>
        public bool CountPages(string pathToFile, bool totalOnly, out uint colorPages, out uint bwPages)
        {
            // The bool result and both page counts come unchanged from the native call.
            return CountPDFPages(pathToFile, totalOnly, out colorPages, out bwPages);
        }
    }
}
