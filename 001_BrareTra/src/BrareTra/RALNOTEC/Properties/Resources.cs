using System.IO;
using System.IO.Compression;
using System.Resources;

namespace BrareTra.RALNOTEC.Properties
{
    /// <summary>
    /// The core library's resources the canned report service reads: its templates by name and
    /// the whitespace a template's XML is stripped of (Resources.resx). The canned report
    /// templates are in no part: no name finds one, and the templates archive is empty.
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager _resourceManager;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (_resourceManager == null)
                    _resourceManager = new ResourceManager("BrareTra.RALNOTEC.Properties.Resources", typeof(Resources).Assembly);
                return _resourceManager;
            }
        }

        internal static string RegexStripSpaces
        {
            get { return ResourceManager.GetString("RegexStripSpaces"); }
        }

        internal static string RegexStripSpacesReplacer
        {
            get { return ResourceManager.GetString("RegexStripSpacesReplacer"); }
        }

        /// <summary>
        /// The templates, a zip archive of their XML definitions under Templates/.
        /// </summary>
        internal static byte[] Templates
        {
            get
            {
                using (var archive = new MemoryStream())
                {
                    new ZipArchive(archive, ZipArchiveMode.Create, true).Dispose();
                    return archive.ToArray();
                }
            }
        }
    }
}
