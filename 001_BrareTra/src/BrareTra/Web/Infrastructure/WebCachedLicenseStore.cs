using System.Web;

namespace BrareTra.Web.Infrastructure
{
    internal class WebCachedLicenseStore : ICachedLicenseStore
    {
        public CachedLicense Get()
        {
            return null;
        }

        public void Store(CachedLicense toStore)
        {
        }
    }
}
