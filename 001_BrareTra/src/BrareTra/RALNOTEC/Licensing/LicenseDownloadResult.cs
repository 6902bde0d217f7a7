namespace BrareTra.RALNOTEC.Licensing
{
    /// <summary>
    /// What the licence server answers to an activation or licence download.
    /// </summary>
    internal sealed class LicenseDownloadResult
    {
        public LicenseServerResultCode ResultCode { get; set; }

        public bool Success => ResultCode == LicenseServerResultCode.Success;

        public string Message { get; set; }

        public byte[] FileData { get; set; }
    }
}
