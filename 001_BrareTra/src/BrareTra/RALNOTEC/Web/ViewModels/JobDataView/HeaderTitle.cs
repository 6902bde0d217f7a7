namespace BrareTra.RALNOTEC.Dependency
{
    /// <summary>
    /// Page titles of the screens' headers.
    /// </summary>
    public static class HeaderTitle
    {
        public const string JobDataView_Index = "Data views";
    }
}
