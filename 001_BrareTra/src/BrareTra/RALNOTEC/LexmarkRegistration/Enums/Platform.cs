namespace BrareTra.RALNOTEC.LexmarkRegistration.Enums
{
    /// <summary>
    /// A device's platform, as PlatformVersion names it (the platform's level is PlatformLevel); no
    /// built code names a member.
    /// </summary>
    public enum Platform
    {
    }
}
