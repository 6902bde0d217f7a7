/*
 * Holds the shared state of one FTP request: the FtpWebRequest, a file name, a status description
 * and any exception raised. It also exposes a ManualResetEvent, created unsignaled, so a thread
 * waiting on it blocks until some code calls Set.
 */
using System;
using System.Threading;
using System.Net;

namespace BrareTra.RALNOTEC.LexmarkRegistration.Models
{
    public class FtpState
    {
        /// <summary>
        /// Created once per instance and exposed without a setter, so the event cannot be replaced;
        /// once Set is called it stays signaled until Reset is called.
        /// </summary>
        private ManualResetEvent operationComplete = new ManualResetEvent(false);
        private FtpWebRequest request = null;
        private string statusDescription;
        /// <summary>
        /// A null value means no failure has been recorded.
        /// </summary>
        private Exception operationException = null;
        private string fileName;

        public ManualResetEvent OperationComplete
        {
            get => operationComplete;
        }

        public FtpWebRequest Request
        {
            get => request;
            set
            {
                request = value;
            }
        }

        public string FileName
        {
            get => fileName;
            set
            {
                fileName = value;
            }
        }

        public Exception OperationException
        {
            get => operationException;
            set
            {
                operationException = value;
            }
        }

        public string StatusDescription
        {
            get => statusDescription;
            set
            {
                statusDescription = value;
            }
        }
    }
}
