namespace BrareTra.RALNOTEC.Web.Infrastructure
{
    /// <summary>The view data keys pages set and the menu and grids read.</summary>
    public static class ResourceKeys
    {
        /// <summary>The page the menu marks as the one shown.</summary>
        public const string LastActivePage = "LastActivePage";

        /// <summary>The failed jobs grid's kept state.</summary>
        public const string FailedJobs = "FailedJobs";
    }

    /// <summary>The pages the menu can mark.</summary>
    public static class ActivePages
    {
        public const string ReleaseJobsFailed = "ReleaseJobsFailed";
    }

    /// <summary>The grids whose state a partial keeps between requests.</summary>
    public static class PartialStatefulGrids
    {
        public const string FailedJobList = "FailedJobList";
    }

    /// <summary>Ids of the page elements scripts find.</summary>
    public static class HtmlValues
    {
        public static class CommonControl
        {
            public const string GlobalSearch = "globalSearch";
        }
    }
}
