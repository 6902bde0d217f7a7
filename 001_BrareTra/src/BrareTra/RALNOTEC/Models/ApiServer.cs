using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BrareTra.RALNOTEC.Models
{
    public partial class ApiServer : IModelValidate
    {
        #region Class Properties
        /// <summary>
        /// Server Identifier
        /// </summary>
        public Int32 ApiServerId { get; set; }

        public Guid ServerIdentifier { get; set; }

        public String Description { get; set; }

        public String Host { get; set; }

        public String ServicesUrl { get; set; }

        public String PayloadPath { get; set; }

        public Boolean IsQueueServer { get; set; }
        /// <summary>
        /// The server's kind as a queue's PrintReleases value (QueueRepository.CountForServer).
        /// </summary>
        public int ApiServerType { get; set; }
        /// <summary>
        /// The kind of queues the server holds: 0 its spooler's printers, MobileQueueType those of
        /// the mobile print API (the setting LegacyMobileAppApiServerName names its server).
        /// </summary>
        public int QueueType { get; set; }
        public const int MobileQueueType = 1;
        /// <summary>Milliseconds a query of the server's spooler may take (0: the client's own limit).</summary>
        public int QueryTimeout { get; set; }
        public int id => ApiServerId;
        public String name => Host;
        public String FQDN => Host;
        public String displayName => String.IsNullOrEmpty(Description) ? Host : Description;
        public Boolean IsSpoolerMonitor { get; set; }
        public Boolean IsRemotePrintMonitor { get; set; }

        public Boolean iOSEnabled { get; set; }
        public String iOSDomain { get; set; }
        public String iOSUri { get; set; }
        public Boolean iOSWideDiscovery { get; set; }


        public String NetworkUserName { get; set; }
        public String NetworkPassword { get; set; }
        public System.Net.NetworkCredential Credentials => new System.Net.NetworkCredential(NetworkUserName, NetworkPassword);

        public DateTime DateModified { get; set; }
        public String UserModified { get; set; }

        /// <summary>
        /// Payload location for one job. It is a local file path only when PayloadPath is set and
        /// ServicesUrl is empty; otherwise it is a web service address.
        /// </summary>
        public String PathToJob(Int32 queueId, Guid jobIdentifier)
        {
            String tenant = System.Configuration.ConfigurationManager.AppSettings["AzureTenantId"];
            // ServicesUrl wins. Once ServicesUrl is set, PayloadPath is ignored.
            if (!String.IsNullOrEmpty(this.PayloadPath) && this.IsLocal==true)
            {
                // With PayloadPath "D:\Payloads", queue 7 and job g, this gives
                // "D:\Payloads\Queue-7\job_g.GhostScript". PayloadPath should not end in a
                // backslash, or the result has a doubled separator.
                return new StringBuilder(this.PayloadPath).
                    Append(String.Format(@"\Queue-{0}\job_{1}.GhostScript", queueId, jobIdentifier)).ToString();
            }
            else
            {
                // With queue 7 and job g this gives ServicesUrl + "/GetHeaders/{tenant}/7/g". The
                // tenant comes from the AzureTenantId app setting.
                return new StringBuilder(this.ServicesUrl).
                    Append(String.Format(@"/GetHeaders/{0}/{1}/{2}", tenant, queueId, jobIdentifier))
                    .ToString();
            }
        }

        /// <summary>
        /// Based on the server details work out where the payload has been written to
        /// </summary>
        public String PathToJob(SecureJob job)
        {
            // A null job gives a null path rather than throwing.
            if(job != null)
            {
                return this.PathToJob(job.SubmittedToQueueId, job.JobIdentifier);
            }
            return null;
        }

        /// <summary>
        /// True when ServicesUrl is null or empty, whatever PayloadPath holds.
        /// </summary>
        public Boolean IsLocal
        {
            get
            {
                //if servicesURL is set then we are running over http
                if (!String.IsNullOrEmpty(ServicesUrl)) return false;
                return true;
            }

        }

        #endregion

        #region IModelValidate

        public ValidateResult Validate()
        {
            return null;
        }

        #endregion
    }
}
