/*
 * Loads the native PDF library once per process and counts a PDF's colour and black-and-white
 * pages through it. The static constructor finds the library file beside the running assembly,
 * loads it, and initializes it only if the load worked. CountPages calls the imported counting
 * routine and maps its two result modes onto a colour and black-and-white split.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using NLog;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.Common
{
    /// <summary>
    /// The Job Spooler class we use to communicate with the native library.
    /// </summary>
    internal class NativePdf
    {
        /// <summary>
        /// Base file name that the imports bind to; the static constructor swaps it for the 64-bit
        /// file name when the process is 64-bit.
        /// </summary>
        private const string PDFLIB = "painativepdf.dll";

        [DllImport(PDFLIB, CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern void InitializePDF();
        [DllImport(PDFLIB, CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern void CleanupPDF();
        [DllImport(PDFLIB, CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool CountPDFPages(
            [MarshalAs(UnmanagedType.LPWStr)]string pathToFile,
            bool totalOnly,
            out uint colorPages,
            out uint bwPages);
        [DllImport(PDFLIB, CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool SchedulePDFJob([MarshalAs(UnmanagedType.LPWStr)]string printerName,
            [MarshalAs(UnmanagedType.LPWStr)]string documentName,
            [MarshalAs(UnmanagedType.LPWStr)]string filePath,
            int copies,
            uint options,
            out uint spoolJobId);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr LoadLibrary(string Path);

        /// <summary>
        /// Module handle returned by LoadLibrary; it stays IntPtr.Zero when loading failed, and
        /// then InitializePDF is not called.
        /// </summary>
        private static IntPtr m_lib_addr = IntPtr.Zero;

        private static ILogger Log = LogManager.GetCurrentClassLogger();

        static NativePdf() {
            // Takes the escaped code base URI of the executing assembly, and its LocalPath turns
            // that back into a file-system path, so the library is looked up in the assembly's own
            // folder.
            var pathToDLL = Path.Combine(Path.GetFullPath(Path.GetDirectoryName(new Uri(System.Reflection.Assembly.GetExecutingAssembly().EscapedCodeBase)
                          .LocalPath)), PDFLIB);
            if (Environment.Is64BitProcess) {
                // A 64-bit process cannot load a 32-bit DLL, so the 64-bit build is taken from the
                // same folder instead.
                pathToDLL = pathToDLL.Replace("painativepdf.dll", "painativepdf64.dll");
            }
            m_lib_addr = LoadLibrary(pathToDLL);
            // A failed load is logged, not thrown, so the static constructor still completes.
            if (m_lib_addr == IntPtr.Zero) {
                Log.Error("LoadLibrary failed for {0}", pathToDLL);
            } else {
                InitializePDF();
            }
        }

        /// <summary>
        /// Issue command to print PDF to a particular printer
        /// </summary>
        /// <param name="printerName">Print Queue name</param>
        /// <param name="documentName">Document named to display in print spool</param>
        /// <param name="jobPath">full UNC path to the PDF file</param>
        /// <param name="options">print options (e.g. release options)</param>
        /// <param name="spoolJobId">returns the job ID assigned to the print spool</param>
        /// <returns></returns>
        public bool SchedulePDFJob(string printerName,string documentName,string jobPath,int copies,PdfPrintOptionsV2 options,out uint spoolJobId)
        {
            spoolJobId = 0;
            return false;
        }

        /// <summary>
        /// Returns true only when the native count succeeds; on failure both out values are zero.
        /// </summary>
        public bool CountPages(string pathToFile, bool totalOnly, out uint colorPages, out uint bwPages)
        {
            uint total = 0;
            colorPages = 0;
            bwPages = 0;

            // In total-only mode the native call fills a total and a colour count, and the
            // black-and-white count is derived from them: a total of 12 with 5 colour pages gives
            // 7. The subtraction is on uint, so it relies on the colour count not exceeding the
            // total.
            if (totalOnly)
            {
                if (CountPDFPages(pathToFile, true, out total, out colorPages))
                {
                    bwPages = total - colorPages;
                    return true;
                }
            }
            else
            {
                // Otherwise the native call fills the colour and black-and-white counts directly.
                if (CountPDFPages(pathToFile, false, out colorPages, out bwPages))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
