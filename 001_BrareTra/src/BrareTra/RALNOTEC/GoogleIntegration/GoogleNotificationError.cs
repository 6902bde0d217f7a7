/*
 * Enumerates Google notification error kinds; None is first, so it is the default value.
 */
namespace BrareTra.RALNOTEC.GoogleIntegration
{
    public enum GoogleNotificationError
    {
        None,
        CannotReach,
        HandshakeFailed,
        Authorization,
        Subscribe,
        Configuration
    }
}
