namespace BrareTra.RALNOTEC.ClientServices
{
    /// <summary>
    /// A document a mobile app submits to a secure queue (SecureWebApiService sends it,
    /// MobileJobsController turns it into a SecureJob); written from those two callers.
    /// </summary>
    public class MobileJob
    {
        public string MobileJobId { get; set; }
        public string QueueIdentifier { get; set; }
        public string EmailAddress { get; set; }
        public string ComputerName { get; set; }
        public string DeviceName { get; set; }
        public string DeviceType { get; set; }
        public string ClientApplication { get; set; }
        public string DocumentName { get; set; }
        public string FileExtension { get; set; }
        public string FileBase64Encoded { get; set; }
        public int PrintedPageCount { get; set; }
        public bool ReleaseImmediately { get; set; }
        public bool PushJobToQueue { get; set; }

        /// <summary>
        /// A job fetched from Google Cloud Print: its mobile job and queue ids, start (Unix seconds),
        /// job code, cloud message, ticket (colour, duplex, page size, media), machine, pages,
        /// print error, impressions and owner.
        /// </summary>
        public int MobileId { get; set; }
        public int MobileQueueId { get; set; }
        public long StartTime { get; set; }
        public string JobCode { get; set; }
        public string DenialReason { get; set; }
        public bool Color { get; set; }
        public bool Duplex { get; set; }
        public string PageSize { get; set; }
        public string Media { get; set; }
        public string MachineName { get; set; }
        public int NumPages { get; set; }
        public Models.PASmartDpaError PrintErrorCode { get; set; }
        public double TotalImpressions { get; set; }
        public string UserCode { get; set; }
        public string UserName { get; set; }
    }
}
