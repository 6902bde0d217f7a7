/*
 * Ways a printer is connected; Unknown (0) is the default value.
 */
namespace BrareTra.RALNOTEC.Models
{
    public enum PAPrintConnectType
    {
        Unknown = 0,
        Network,
        DirectIP,
        Local,
        Shared
    }
}
