namespace BrareTra.RALNOTEC.ClientServices.Infrastructure
{
    using System.Configuration;

    /// <summary>
    /// The key servers share to call each other's server endpoints (header X-Auth-Key): the
    /// appSettings value "ValsaBex.AuthKey"; unset, no key is accepted.
    /// </summary>
    public static class ValsaBex
    {
        public static string AuthKey
        {
            get { return ConfigurationManager.AppSettings["ValsaBex.AuthKey"]; }
        }
    }
}
