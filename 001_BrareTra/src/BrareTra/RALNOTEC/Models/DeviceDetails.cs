namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// A device as a device screen registers or unregisters it with the embedded service: its
    /// address, what it reports of itself, the administrator sign-in and the token the app holds on it.
    /// </summary>
    public class DeviceDetails
    {
        public int DeviceID { get; set; }
        public string AdminID { get; set; }
        public string Password { get; set; }
        public string Password9 { get; set; }
        public string DeviceIPAddress { get; set; }
        public string DeviceModelName { get; set; }
        public string DeviceSerialNumber { get; set; }
        public int DeviceTypeID { get; set; }
        public string Token { get; set; }
    }

    /// <summary>
    /// The device a registration stored (its id; 0 when none was), with why it was refused.
    /// </summary>
    public class RegisterDeviceResponse
    {
        public int Result { get; set; }
        public ValidateResult Validation { get; set; }
    }
}
