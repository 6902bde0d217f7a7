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
        AndroidG2_5
    }
}
