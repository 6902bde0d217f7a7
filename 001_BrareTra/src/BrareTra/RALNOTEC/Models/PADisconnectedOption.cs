namespace BrareTra.RALNOTEC.Models
{
    public enum PADisconnectedOption
    {
        TrackNormal = 0,
        TrackSilent,
        IgnoreJobs,
        DisallowJobs,
        IgnoreStaleJobs,
        // the legacy (PA6) name of the default (ComputerMigrator)
        None = TrackNormal
    }
}
