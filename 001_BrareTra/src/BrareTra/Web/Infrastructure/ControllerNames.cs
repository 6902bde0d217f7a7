namespace BrareTra.Web.Infrastructure
{
    /// <summary>
    /// The controllers that actions name in their redirects.
    /// </summary>
    public static class ControllerNames
    {
        /// <summary>
        /// The device list a device's pages are opened from.
        /// </summary>
        public const string ManagePrinters = "EmbeddedDevice";
    }
}
