namespace BrareTra.RALNOTEC.Models
{
    public enum PADisconnectedOption
    {
        TrackNormal = 0,
        TrackSilent,
        IgnoreJobs,
        DisallowJobs,
        IgnoreStaleJobs
    }
}
