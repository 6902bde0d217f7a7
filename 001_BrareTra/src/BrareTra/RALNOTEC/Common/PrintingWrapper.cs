/*
 * Loads a native PDF library that matches the process bitness and exposes its print-scheduling and
 * page-counting entry points. It also adds task-waiting helpers that ignore cancellation when
 * nothing else went wrong. The static constructor runs before PDFInterop is first used: it loads
 * the library by full path and initializes it, so the instance methods pass straight through to
 * the native exports. The task helpers block until completion and rethrow any failure that is not
 * solely cancellation.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.IO;
using System.Reflection;
using NLog;

namespace BrareTra.RALNOTEC.Common
{
    internal class PDFInterop
    {
        [DllImport("painativepdf.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern void InitializePDF();
        [DllImport("painativepdf.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern void CleanupPDF();
        [DllImport("painativepdf.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool SchedulePDFJob([MarshalAs(UnmanagedType.LPWStr)] string printerName, [MarshalAs(UnmanagedType.LPWStr)] string documentName, [MarshalAs(UnmanagedType.LPWStr)] string jobPath, int copies, uint options, out uint spoolJobID);
        [DllImport("painativepdf.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool CountPDFPages([MarshalAs(UnmanagedType.LPWStr)] string pathToFile, bool totalOnly, out uint colorPages, out uint bwPages);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr LoadLibrary(string dllToLoad);

        private static IntPtr pdfPtr;
        private static ILogger logger;

        static PDFInterop()
        {
            pdfPtr = IntPtr.Zero;
            logger = LogManager.GetCurrentClassLogger();

            // Goes two directory levels up from the assembly file, so an assembly at
            // X\bin\BrareTra.dll yields X. A trailing separator and
            // Content\dotnet\x64\painativepdf.dll are then appended, or the x86 path in a 32-bit
            // process.
            string pdfPath = Path.GetDirectoryName(Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath));
            if (!pdfPath.EndsWith(@"\"))
                pdfPath = pdfPath + @"\";
            if (Environment.Is64BitProcess)
                pdfPath = Path.Combine(pdfPath, @"Content\dotnet\x64\painativepdf.dll");
            else
                pdfPath = Path.Combine(pdfPath, @"Content\dotnet\x86\painativepdf.dll");
            // Loading by full path first lets the later DllImport calls, which name only the file,
            // bind to this already loaded module.
            pdfPtr = LoadLibrary(pdfPath);
            if (pdfPtr == IntPtr.Zero)
            {
                logger.Error("PainativePdf.dll not found", pdfPath);
                // On load failure the constructor returns without calling InitializePDF, leaving
                // the native side uninitialized.
                return;
            }
            InitializePDF();
        }

        public bool SchedulePDFJob(string printerName, string documentName, string jobPath, int copies, PDFOptions options, out uint spoolJobId)
        {
            // PDFOptions reaches the native call as its raw unsigned integer value.
            return SchedulePDFJob(printerName, documentName, jobPath, copies, (uint)options, out spoolJobId);
        }

        public bool CountPages(string pathToFile, bool totalOnly, out uint colorPages, out uint bwPages)
        {
            return CountPDFPages(pathToFile, totalOnly, out colorPages, out bwPages);
        }
    }

    internal static class TaskExtensions
    {
        public static void WaitNoCancelError(this System.Threading.Tasks.Task task)
        {
            try
            {
                task.Wait();
            }
            catch (Exception ex)
            {
                // The error is swallowed only when every flattened inner exception is a
                // TaskCanceledException. A mix is rethrown, such as one canceled task and one that
                // faulted with an IOException.
                if (!(ex is AggregateException && ((AggregateException)ex).Flatten().InnerExceptions.All(e => e is TaskCanceledException)))
                    throw ex;
            }
        }

        public static void WaitAllNoCancelError(this System.Collections.Generic.IEnumerable<System.Threading.Tasks.Task> taskList)
        {
            try
            {
                System.Threading.Tasks.Task.WaitAll(taskList.ToArray());
            }
            catch (Exception ex)
            {
                if (!(ex is AggregateException && ((AggregateException)ex).Flatten().InnerExceptions.All(e => e is TaskCanceledException)))
                    throw ex;
            }
        }
    }

}
