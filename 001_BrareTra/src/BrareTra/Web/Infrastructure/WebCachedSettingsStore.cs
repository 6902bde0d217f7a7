using System.Web;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Services;

namespace BrareTra.Web.Infrastructure
{
    internal class WebCachedSettingsStore : ICachedSettingsStore
    {
        public SystemSettings Get()
        {
            return null;
        }

        public bool IsSetupComplete
        {
            get { return true; }
            set { }
        }

        public string SystemId
        {
            get { return null; }
            set { }
        }

        public void Store(SystemSettings toStore)
        {
        }
    }
}
