namespace BrareTra.Common
{
    using NLog;
    using System;
    using System.IO;
    using System.Printing;
    using System.Reflection;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Provides printing services to applications.
    /// </summary>
    internal partial class NativePdfInterop
    {
        #region Private Properties

        #region Win32 Declarations

        /// <summary>
        /// Called to initialize the library.
        /// </summary>
        [DllImport("belrovo.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        static extern void InitializePDF();

        /// <summary>
        /// Called when the application is finished using this library.
        /// </summary>
        [DllImport("belrovo.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        static extern void CleanupPDF();

        /// <summary>
        /// With totalOnly set, the split between colour and black-and-white pages may not be
        /// computed by the library.
        /// </summary>
        [DllImport("belrovo.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        static extern bool CountPDFPages([MarshalAs(UnmanagedType.LPWStr)] string documentPath, bool totalOnly, out uint colorPages, out uint bwPages);

        /// <summary>
        /// Schedules a print job with the indicated printer.
        /// </summary>
        /// <param name="printerName">The name of the printer.</param>
        /// <param name="documentName">The name of the document.</param>
        /// <param name="jobPath">The path to a file holding the format or output of the document. Empty for default.</param>
        /// <param name="pagesPerSheet">The PostScript pagesPerSheet option requested by the submitter.</param>
        /// <param name="spoolJobId">Reserved.  Set to 0 on input and output.</param>
        /// <param name="errorCode">On output, set to the Windows specific error code. 0 means success.</param>
        /// <returns>True if successful. Otherwise, false.</returns>
        [DllImport("belrovo.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        static extern bool SchedulePDFJob(
            [MarshalAs(UnmanagedType.LPWStr)] string printerName,
            [MarshalAs(UnmanagedType.LPWStr)] string documentName,
            [MarshalAs(UnmanagedType.LPWStr)] string jobPath,
            int pagesPerSheet,
            uint spoolJobId,
            out uint errorCode);

        /// <summary>
        /// The file name is passed to LoadLibrary unchanged; a zero return means the load failed.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "LoadLibrary", SetLastError = true, CharSet = CharSet.Unicode)]
        static extern IntPtr LoadLibrary(string fileName);

        #endregion

        /// <summary>
        /// Module handle from LoadLibrary; zero means the library did not load.
        /// </summary>
        static IntPtr _pdfLibrary = IntPtr.Zero;

        static ILogger _log = LogManager.GetCurrentClassLogger();

        #endregion


        /// <summary>
        /// Loads and initializes the native PDF library.
        /// </summary>
        static NativePdfInterop()
        {
            // CodeBase is a file URI; the unescape turns %20 and similar back into characters
            // before the directory is taken.
            var codeBase = Assembly.GetExecutingAssembly().CodeBase;

            var path = new Uri(codeBase);

            var localPath = System.IO.Path.GetDirectoryName(Uri.UnescapeDataString(path.AbsolutePath));

            // Guarantees a trailing separator so the subfolder name can be appended.
            if (!localPath.EndsWith(@"\"))
            {
                localPath += @"\";
            }

            // Both branches append the same subfolder.
            if (IsPdfLoaded())
            {
                localPath += @"pa7gic_pdf\";
            }
            else
            {
                localPath += @"pa7gic_pdf\";
            }

            // Runs once per AppDomain, because it is inside the static constructor.
            _pdfLibrary = LoadLibrary(localPath + "belrovo.dll");

            // InitializePDF runs only when the load succeeded.
            if (_pdfLibrary != IntPtr.Zero)
            {
                InitializePDF();
            }
            else
            {
                // The path is passed as a format argument, but the message has no placeholder for
                // it, so it does not appear in the log.
                _log.Error("Unexpectedly reinitializing PDF libraries.", localPath);
            }
        }

        /// <summary>
        /// Initiates printing without UI.
        /// </summary>
        /// <param name="printerName">The name of the printer.</param>
        /// <param name="documentName">The name of the document.</param>
        /// <param name="jobPath">The path to a file holding the format or output of the document. Empty for default.</param>
        /// <param name="copies">The number of copies of the job to print.</param>
        /// <param name="options">Printing options typically derived from job ticket.</param>
        /// <param name="spoolJobId">On output will hold the spooler generated printer job id.</param>
        /// <returns>True for success. False if there were errors.</returns>
        public bool SchedulePDFJob(string printerName, string documentName, string jobPath, int copies, PdfPrintOptionsV3 options, out uint spoolJobId)
        {
            // Receives the errorCode output of the native call; the value is returned to the
            // caller as spoolJobId.
            uint wideWord;

            // Bit flags: 1 for flipped duplex, 2 for honouring page scale. Both set gives 3. The
            // copies argument is not passed to the native call.
            var success =
                SchedulePDFJob(
                    printerName,
                    documentName,
                    jobPath,
                    (options.FlippedDuplex ? 1 : 0) + (options.HonorPageScale ? 2 : 0),
                    0u,
                    out wideWord);

            spoolJobId = wideWord;

            return success;
        }

        /// <summary>
        /// Passes straight through to the native counter; the out values come from the library, and
        /// the return value reports success.
        /// </summary>
        public bool CountPages(string pathToFile, bool totalOnly, out uint colorPages, out uint bwPages)
        {
            return CountPDFPages(pathToFile, totalOnly, out colorPages, out bwPages);
        }
    }
}
