namespace BrareTra.RALNOTEC.RicohRegistration.Enums
{
    /// <summary>
    /// Device platform generations targeted by registration.
    /// </summary>
    public enum DeviceKind
    {
        Java,
        AndroidG1,
        AndroidG2,
        AndroidG2_5,
        /// <summary>
        /// The models DeviceInformation and DeviceKindExtensions name, and a kind the device does
        /// not report.
        /// </summary>
        RicohAficioMPC5503,
        RicohAficioMPC3501,
        RicohImagio300,
        RicohImagio500,
        RicohImagio700,
        Op2Plus,
        Unknown
    }
}
