namespace Links
{
    /// <summary>
    /// The view paths the precompiled views name through Links.Views (EditSimpleCopyActivity's rules
    /// partial).
    /// </summary>
    public static class Views
    {
        public static class CopyAudit
        {
            public const string OfficeActivityRules = "~/Views/CopyAudit/OfficeActivityRules.cshtml";
        }
    }
}

namespace Links.Administration
{
    /// <summary>The administration area's links (the navigation header of its pages).</summary>
    public static class WebAdmin
    {
        public static string GetTree()
        {
            return "Administration";
        }
    }
}

namespace Links.Reporting
{
    /// <summary>The reporting area's links (the navigation header of its pages).</summary>
    public static class Reporting
    {
        public static string GetTree()
        {
            return "Reporting";
        }
    }
}
