namespace BrareTra.RALNOTEC.Models
{
    public enum PANetworkType
    {
        WindowsPeer = 0,
        WindowsNT,
        ActiveDirectory,
        PADatabase
    }
}
