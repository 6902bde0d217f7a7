using System.ComponentModel;

namespace BrareTra.RALNOTEC.Enums
{
    /// <summary>
    /// Whether a report build was persisted with its files (ReportBuild.Status).
    /// </summary>
    public enum ReportBuildStatus
    {
        [Description("Incomplete")]
        Incomplete,
        [Description("Complete")]
        Complete
    }
}
