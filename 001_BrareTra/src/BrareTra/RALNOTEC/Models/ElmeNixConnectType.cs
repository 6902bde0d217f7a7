namespace BrareTra.RALNOTEC.Models
{
    public enum ElmeNixConnectType
    {
        Unknown = 0,
        Network,
        DirectIP,
        Local,
        Shared
    }
}
