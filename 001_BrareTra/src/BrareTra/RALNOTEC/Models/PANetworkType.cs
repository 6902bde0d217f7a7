namespace BrareTra.RALNOTEC.Models
{
    public enum PANetworkType
    {
        WindowsPeer = 0,
        WindowsNT,
        ActiveDirectory,
        PADatabase,
        // the setup pages' start value, before a network type is chosen; no settings page offers it
        Unknown = -1
    }
}
