namespace BrareTra.RALNOTEC.RicohRegistration.Enums
{
    /// <summary>
    /// The state an on/off service program has on a device as it leaves the factory.
    /// </summary>
    public enum ServiceProgramDefaultState
    {
        Off,
        On
    }
}
