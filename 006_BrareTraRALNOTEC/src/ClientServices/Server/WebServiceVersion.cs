namespace BrareTra.RALNOTEC.Server.Core.Configuration
{
    /// <summary>The version of the client web API this server answers (printapi/info/get).</summary>
    public static class WebServiceVersion
    {
        public static string LatestVersion
        {
            get { return typeof(WebServiceVersion).Assembly.GetName().Version.ToString(); }
        }
    }
}
