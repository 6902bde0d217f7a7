namespace BrareTra.RALNOTEC.EmbeddedCommunication
{
    /// <summary>
    /// The outcome of a Konica registration request.
    /// </summary>
    public enum KonicaRegResultType
    {
        Success,
        /// <summary>
        /// Authentication was already present on the device.
        /// </summary>
        AuthPresent
    }
}
