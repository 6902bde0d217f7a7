/*
 * Task status payload: none, unspecified, upload or download.
 */
namespace BrareTra.RALNOTEC.Models
{
    public enum PATaskStatusPayloadType
    {
        None = 0,
        Unspecified = 1,
        Upload = 2,
        Download = 3
    }
}
