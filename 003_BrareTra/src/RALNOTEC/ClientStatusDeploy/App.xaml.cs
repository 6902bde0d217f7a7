/*
 * Starts the deployment tool. First it sets a process-wide certificate check and hooks handlers
 * for unhandled exceptions on any thread and on the UI dispatcher. Then it sets up date formatting
 * from cached client metadata. It creates the application data folder, opens a per-day log folder
 * and loads the kernel before showing the main window. Logger setup sits in its own try, so a
 * failure there still lets the main window open. Closing the main window flushes and shuts down
 * the logger only when it was initialized.
 */
using Ninject;
using BrareTra.Common;
using BrareTra.Common.AlleTro;
using BrareTra.RALNOTEC.ClientCommon.IBrareTraClientService;
using BrareTra.RALNOTEC.Logging;
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Windows;
using System.Windows.Threading;

namespace BrareTra.RALNOTEC.ClientStatusDeploy
{
    public partial class App : Application
    {
        public static string ProductName => "AuditMate - Client Status Deployment";

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            // A server certificate is accepted only when no policy errors are reported, and this
            // holds for every ServicePointManager connection in the process.
            ServicePointManager.ServerCertificateValidationCallback =
                delegate (object s, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
                {
                    return sslPolicyErrors == SslPolicyErrors.None;
                };

            AppDomain.CurrentDomain.UnhandledException += (sender, args) =>
            {
                try
                {
                    // If ExceptionObject is not an Exception, this cast throws, and the catch
                    // below falls back to the event log.
                    Exception ex = (Exception)args.ExceptionObject;
                    Logger.Error(ex, "Not handled exception ({0}): {1}\n{2}", (ex == null) ? "null" : ex.GetType().ToString(), ex?.Message, ex?.StackTrace);
                }
                catch (Exception)
                {
                    try
                    {
                        // Fallback for when logging the exception itself throws. Only a fixed
                        // message with the version is written, and any further failure is
                        // swallowed so the handler never throws.
                        Library.BrareTraLog.BrareTraEventLog.WriteToLog(Tools.Consts.Systems.ClientStatus, $"ClientStatusDeploy (UnhandledExceptionHandler) v{BrareTra.Common.Utilities.GetExecutingVersion()}."
                            , BrareTraEventLogTypes.Message);
                    }
                    catch
                    {
                        // Ignored...
                    }
                }
            };

            DispatcherUnhandledException += (sender, args) =>
            {
                Exception ex = args.Exception;
                Logger.Error(ex, "Not handled ui exception ({0}): {1}\n{2}", (ex == null) ? "null" : ex.GetType().ToString(), ex?.Message, ex?.StackTrace);
                // Marking the exception handled keeps the application running after a UI-thread
                // exception instead of ending it.
                args.Handled = true;
            };

            // 1000 * 60 * 30 = 1,800,000 ms.
            DateFormatHelper.StartTimer(1000 * 60 * 30 /* 30 mins */);
            // "yyyy-MM-dd" is passed as the default format for when the metadata holds none.
            DateFormatHelper.FormatDateByCulture(Logger, BrareTraClientCache.GetMetaData(MetaDataKeys.CLIENT_DATE_FORMAT, "yyyy-MM-dd").ToString());
            string ConfigurationPath = BrareTraClientCache.GetApplicationDataPath();
            try
            {
                if (!Directory.Exists(ConfigurationPath))
                {
                    Directory.CreateDirectory(ConfigurationPath);
                }

                // The eight-digit year, month and day folder name gives each calendar day of
                // startups its own log folder.
                string logsFolder = Path.Combine(ConfigurationPath, DateTime.Now.ToString("yyyyMMdd"));
                BrareTraLogger.Initialize(logsFolder, "deploy");
                KernelLoader.Load();
                Logger.Info(ProductName + " started.");
            }
            catch (Exception exc)
            {
                Logger.Error(exc, "Unable to start logger.");
            }

            MainWindow mainWindow = new MainWindow();
            mainWindow.Closed += delegate (object sender, EventArgs args)
            {
                // Checked because logger setup above may have failed and been caught.
                if (BrareTraLogger.IsInitialized())
                {
                    Logger.Info(ProductName + " closing.");
                    BrareTraLogger.Flush();
                    BrareTraLogger.Shutdown();
                }
            };
            mainWindow.Show();
        }
    }
}
