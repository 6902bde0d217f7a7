/*
 * Opens a named pipe to the desktop client on a job's workstation and sends it three commands: a
 * balloon message, a question whose yes or no completes the caller's TaskCompletionSource, and a
 * request to print a held job. OpenPipe always closes any earlier pipe first, so one communicator
 * holds at most one connection. _connected follows pipeStream through OpenPipe and ClosePipe. Each
 * command is serialized, wrapped in a shell, and sent with SendCommandAsync, or with
 * SendCommandForResultAsync when a reply is read.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO.Pipes;
using System.Threading;
using System.Threading.Tasks;
using BrareTra.RALNOTEC.ClientServices;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DesktopClientCommunication
{
    /// <summary>
    /// The pipe to the desktop client of the workstation a job came from (the app setting
    /// DesktopClientPipeName, default BrareTra.DesktopClient), and the commands only it sends.
    /// </summary>
    public partial class DesktopClientCommunicator
    {
        bool OpenPipe(string remoteMachineName, string networkUserName, int timeoutMS)
        {
            ClosePipe();
            // A local workstation is reached as ".": an empty name, this machine's own name in any
            // letter case, and "localhost" all map to it, while "WS07" on another host stays as
            // is.
            string server = string.IsNullOrEmpty(remoteMachineName)
                || string.Equals(remoteMachineName, Environment.MachineName, StringComparison.OrdinalIgnoreCase)
                || string.Equals(remoteMachineName, "localhost", StringComparison.OrdinalIgnoreCase) ? "." : remoteMachineName;
            string pipeName = ConfigurationManager.AppSettings["DesktopClientPipeName"] ?? "BrareTra.DesktopClient";
            try
            {
                pipeStream = new NamedPipeClientStream(server, pipeName, PipeDirection.InOut, PipeOptions.Asynchronous);
                // Connect throws TimeoutException when no server answers within timeoutMS; the
                // catch logs that at Info level and leaves the pipe closed, so the method returns
                // false.
                pipeStream.Connect(timeoutMS);
                _connected = pipeStream.IsConnected;
            }
            catch (Exception ex)
            {
                logger.Info($"No desktop client for {networkUserName} on {remoteMachineName}: {ex.Message}");
                ClosePipe();
            }
            return _connected;
        }

        void ClosePipe()
        {
            pipeStream?.Dispose();
            pipeStream = null;
            _connected = false;
        }

        public async Task ShowMeBalloonAsync(string userAccount, string message, BalloonIconType balloonType)
        {
            var command = new DesktopShowBalloonCommand { UserAccount = userAccount, Message = message, BalloonType = balloonType };
            await SendCommandAsync(CreateCommandShell(SerializeCommand(command))).ConfigureAwait(false);
        }

        /// <summary>
        /// Asks the user whether the job goes on; answer gets Proceed when the client answers 1,
        /// else (no, or no client) Cancelled.
        /// </summary>
        public void AskClient(DesktopJob job, BillingCodeChoice billingCodes, bool isConfidential, PAParentChildPair rulePair,
            List<JobMessage> messages, TaskCompletionSource<ProcessJobResult> answer)
        {
            var command = new DesktopAskClientCommand
            {
                DesktopJob = job,
                BillingCodes = billingCodes,
                IsConfidential = isConfidential,
                RulePair = rulePair,
                JobMessages = messages
            };
            // Returns at once, and the answer is set later on the thread pool. A reply of "1" or "
            // 1\r\n" gives Proceed; "0", any other text or null gives Cancelled. TrySetResult
            // leaves an answer that was already set elsewhere untouched.
            Task.Run(async () =>
            {
                string reply = await SendCommandForResultAsync(CreateCommandShell(SerializeCommand(command))).ConfigureAwait(false);
                answer.TrySetResult(new ProcessJobResult
                {
                    Status = new ProcessJobStatus { Stage = reply?.Trim() == "1" ? PAJobProcessingStage.Proceed : PAJobProcessingStage.Cancelled }
                });
            });
        }

        /// <summary>
        /// Has the desktop client send a held job to the printer through its release page; true when
        /// the client took it.
        /// </summary>
        public async Task<bool> SendJobToPrinterAsync(string jobName, string printerName, string releaseUrl, int jobId, string userAccount,
            CancellationTokenSource cancellation)
        {
            var command = new DesktopSendJobToPrinterCommand
            {
                JobName = jobName,
                PrinterName = printerName,
                ReleaseUrl = releaseUrl,
                JobId = jobId,
                UserAccount = userAccount
            };
            string reply = await SendCommandForResultAsync(CreateCommandShell(SerializeCommand(command))).ConfigureAwait(false);
            // The token is checked only after the reply arrives and is not passed to the send; any
            // non-empty reply, even "0", counts as taken.
            return !cancellation.IsCancellationRequested && !string.IsNullOrEmpty(reply);
        }
    }
}
