/*
 * Upload result carrying validation errors and the count of uploaded devices.
 */
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.IDMIntegration
{
    public class UploadDeviceResult : ValidateResult
    {
        public int TotalUploaded { get; set; }
    }
}
