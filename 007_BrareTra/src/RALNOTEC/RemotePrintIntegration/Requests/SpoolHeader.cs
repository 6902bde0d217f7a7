using System;

namespace BrareTra.RALNOTEC.RemotePrintIntegration.Requests
{
    /// <summary>
    /// Header for a queued spool job, sent in serialized form.
    /// </summary>
    public class SpoolHeader : BaseHeader
    {

        private string _blobName;

        /// <summary>
        /// The pop receipt comes with a dequeued message and is kept alongside the blob name so
        /// both can be returned with the job.
        /// </summary>
        private string _popReceipt;

        private string _spoolId;

        /// <summary>
        /// Gets or sets the blob name.
        /// </summary>
        /// <value>The blob name.</value>
        public string BlobName
        {
            get { return _blobName; }
            set { _blobName = value; }
        }

        /// <summary>
        /// Gets or sets the pop receipt.
        /// </summary>
        /// <value>The pop receipt.</value>
        public string PopReceipt
        {
            get { return _popReceipt; }
            set { _popReceipt = value; }
        }

        /// <summary>
        /// Gets or sets the spool identifier.
        /// </summary>
        /// <value>
        /// The spool identifier.
        /// </value>
        public string SpoolId
        {
            get { return _spoolId; }
            set { _spoolId = value; }
        }

        /// <summary>
        /// Gets or sets the reserve minutes.
        /// </summary>
        /// <value>
        /// The reserve minutes.
        /// </value>
        public int ReserveMinutes { get; set; }

        /// <summary>
        /// Serializes this instance.
        /// </summary>
        /// <returns>System.String.</returns>
        public string Serialize()
        {
            return Serializer.Serialize(this);
        }
    }
}
