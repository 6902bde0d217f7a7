/*
 * Proxy setup: none, an auto-config script or custom settings.
 */
namespace BrareTra.RALNOTEC.Models
{
    public enum PAProxyType
    {
        None = 0,
        AutoConfigScript,
        Custom
    }
}
