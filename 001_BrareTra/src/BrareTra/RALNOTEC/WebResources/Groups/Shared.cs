namespace BrareTra.RALNOTEC.WebResources.Groups
{
    /// <summary>Texts of the groups screen that its view models name (no part holds them).</summary>
    public static class Shared
    {
        public static string NameRequiredError { get { return "A group name is required."; } }
    }
}
