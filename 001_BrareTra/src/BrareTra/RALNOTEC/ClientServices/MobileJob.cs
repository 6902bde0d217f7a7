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
    }
}
