// The print settings a rule can set on a job (RuleController's option lists). Jobsetting and
// NoChange keep what the job or client already has.
namespace BrareTra.QUASATOSettingsManager
{
    public enum PAColorMode { Jobsetting = 0, Color = 1, Monochrome = 2 }

    public enum PADuplexMode { Jobsetting = 0, Simplex = 1, DuplexLongEdge = 2, DuplexShortEdge = 3 }

    public enum PAOrientationMode { Jobsetting = 0, Portrait = 1, Landscape = 2 }

    public enum PAPaperTypeMode { Jobsetting = 0, Plain = 1, Recycled = 2, Letterhead = 3, Transparency = 4, Labels = 5 }

    /// <summary>Whether the client shows the user's personal message with the job.</summary>
    public enum PersonalMessageMode { NoChange = 0, Show = 1, Hide = 2 }

    /// <summary>Whether the client shows the four-line user messages.</summary>
    public enum UseUserMessageMode { NoChange = 0, Use = 1, DoNotUse = 2 }

    /// <summary>Whether the job is held for release at the printer.</summary>
    public enum PAHoldMode { NoChange = 0, Hold = 1, DoNotHold = 2 }

    /// <summary>How the user is told of a job sent to another printer (Automatic: not told).</summary>
    public enum PARedirectMode { NoChange = 0, Dialog = 1, Notification = 2, Automatic = 3 }
}
