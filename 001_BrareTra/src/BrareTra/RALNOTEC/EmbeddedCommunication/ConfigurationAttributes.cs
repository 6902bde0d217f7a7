/*
 * A plain data holder with no behavior: every member is an auto-property that whoever fills it
 * sets and reads. Nothing here checks a value or relates one property to another, and unset flags
 * read false while the one number reads 0.
 */
namespace BrareTra.RALNOTEC.EmbeddedCommunication
{
    /// <summary>
    /// A Xerox device's configuration attributes as its Xerox server reads them from the device
    /// (XeroxEmbeddedCopier.GetSettings): the authentication, audit, job log and e-mail features set
    /// on it.
    /// </summary>
    public class ConfigurationAttributes
    {
        /// <summary>
        /// Several features appear both as an Enable flag and as a Request flag, such as
        /// EnableJobLogOn and JobLogOnRequest or EnableDetectArgDataIncludeUser and
        /// DetectArgDataIncludeUserRequest; they are separate properties, and nothing here keeps
        /// them in step.
        /// </summary>
        public bool AllowAckAll { get; set; }
        public bool CreateAuthRecordRequest { get; set; }
        public bool DeleteAuthRecordRequest { get; set; }
        public bool DetectArgDataIncludeUserRequest { get; set; }
        public bool EnableAdminAuthControl { get; set; }
        public bool EnableDetectArgDataIncludeUser { get; set; }
        public bool EnableDeviceAuthControl { get; set; }
        public bool EnableDeviceFunctionManagement { get; set; }
        public bool EnableEmailApprovalFeature { get; set; }
        public bool EnableEmailFaxSendCreateReport { get; set; }
        public bool EnableETCUsageReport { get; set; }
        public bool EnableIhEventSubscription { get; set; }
        public bool EnableImageOverWriteFileDeleteFeature { get; set; }
        public bool EnableInterrupt { get; set; }
        public bool EnableJobLogOn { get; set; }
        public bool EnableLocalAudit { get; set; }
        public bool EnablePrinterAuthControl { get; set; }
        public bool EnableServerAudit { get; set; }
        public bool EnableServerLogin { get; set; }
        /// <summary>
        /// The only member that is not a flag: an int whose name gives seconds, with no range
        /// enforced here.
        /// </summary>
        public int EnableTimeoutSeconds { get; set; }
        public bool FileDeleteRequest { get; set; }
        public bool JobLogFaxDataIncludeRequest { get; set; }
        public bool JobLogOnRequest { get; set; }
        public bool JobLogScanDataIncludeRequest { get; set; }
        public bool JobLogTransferEvent { get; set; }
        public bool JobLogTransferPreviousDateRequest { get; set; }
        public bool JobLogTransferUploadRequest { get; set; }
        public bool JobLogTransferWithdraw { get; set; }
        public bool LocalAuditCustomEventTypesRequest { get; set; }
        public bool LocalAuditJobStatusRequest { get; set; }
        public bool LocalAuditMachineStatusRequest { get; set; }
        public bool LocalAuditPrintLogRequest { get; set; }
    }
}
