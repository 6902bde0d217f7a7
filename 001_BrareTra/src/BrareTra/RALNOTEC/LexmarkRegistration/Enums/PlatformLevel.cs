namespace BrareTra.RALNOTEC.LexmarkRegistration.Enums
{
    public enum PlatformLevel
    {
        Classical = 0,
        Android5 = 1,
        Android6 = 2
    }
}
