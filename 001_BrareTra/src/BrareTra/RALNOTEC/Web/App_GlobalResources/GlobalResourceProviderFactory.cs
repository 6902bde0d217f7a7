using System.Globalization;
using System.Resources;
using System.Web.Compilation;

namespace BrareTra.RALNOTEC.Web.App_GlobalResources
{
    /// <summary>
    /// The site's global resources that the views read (HttpContext.GetGlobalResourceObject("Resources", key)):
    /// the class key names a .resx of this folder built into the site (Web.config globalization); pages
    /// have no local resources.
    /// </summary>
    public class GlobalResourceProviderFactory : ResourceProviderFactory
    {
        public override IResourceProvider CreateGlobalResourceProvider(string classKey)
        {
            // Mono hands the class key as "Resources.<key>"
            return new Provider(typeof(GlobalResourceProviderFactory).Namespace + "." + classKey.Substring(classKey.LastIndexOf('.') + 1));
        }

        public override IResourceProvider CreateLocalResourceProvider(string virtualPath)
        {
            return new Provider(null);
        }

        private class Provider : IResourceProvider
        {
            private readonly string baseName;

            public Provider(string baseName) { this.baseName = baseName; }

            public object GetObject(string resourceKey, CultureInfo culture)
            {
                return baseName == null ? null : new ResourceManager(baseName, typeof(Provider).Assembly).GetObject(resourceKey, culture);
            }

            public IResourceReader ResourceReader
            {
                get
                {
                    var stream = baseName == null ? null : typeof(Provider).Assembly.GetManifestResourceStream(baseName + ".resources");
                    return stream == null ? null : new ResourceReader(stream);
                }
            }
        }
    }
}
