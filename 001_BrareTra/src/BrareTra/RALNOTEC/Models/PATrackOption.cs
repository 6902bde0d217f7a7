/*
 * Tracking choices numbered from 1, so zero matches no defined option.
 */
namespace BrareTra.RALNOTEC.Models
{
    public enum PATrackOption
    {
        Popup = 1,
        TrackOnly = 2,
        Ignore = 3,
        Disallow = 4,
        Accept = 5,
        Cancel = 6
    }
}
