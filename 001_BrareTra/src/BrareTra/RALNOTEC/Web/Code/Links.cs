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
