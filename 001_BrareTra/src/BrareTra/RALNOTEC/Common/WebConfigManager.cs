using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Xml.Linq;
using NLog;

namespace BrareTra.RALNOTEC.Common
{
    public class WebConfigManager
    {
        /// <summary>
        /// One static logger is shared by all instances and by the static method.
        /// </summary>
        private static readonly Logger _log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Initializes a new instance of the <see cref="WebConfigManager" /> class.
        /// </summary>
        /// <language>C#</language>
        public WebConfigManager()
        {
            _log.Debug("Initializing WebConfigManager");
        }

        /// <summary>
        /// Overrides the web configuration.
        /// </summary>
        /// <param name="rootDirectory">The root directory.</param>
        public static void OverrideWebConfig(string rootDirectory)
        {
            string[] paths = new string[]
            {
            };

            var rootPaths = paths.ToList();

            foreach (string path in rootPaths)
            {
                // Ensure the path specified is absolute, and if not, then combine it with the rootDirectory
                string absolutePath = path;
                // Relative paths are made absolute against rootDirectory and normalised through
                // Uri.LocalPath.
                if (!path.StartsWith("/"))
                {
                    absolutePath = rootDirectory + "/" + path;
                    absolutePath = Path.GetFullPath(new Uri(absolutePath).LocalPath);
                    _log.Debug($"Absolute Path: {absolutePath}");
                }

                // The file that is overwritten is always resolved as rootDirectory + path with no
                // separator, independent of the absolutePath computed above.
                string newPath = Path.GetFullPath(new Uri(rootDirectory + path).LocalPath);
                _log.Debug($"Root Path: {rootDirectory + path}");
                _log.Debug($"New Path Local: {newPath}");
                XElement source = XElement.Load(newPath);

                // The override file sits next to the target, with ".config" replaced by
                // ".external.config".
                var externalAbsolutePath = absolutePath.Replace(".config", ".external.config");
                _log.Info($"External: Checking if external file exists: {externalAbsolutePath}");
                if (File.Exists(externalAbsolutePath))
                {
                    _log.Info($"External: Loading configuration from {externalAbsolutePath}");
                    // The element that we'll copy from
                    var overrideSourceNode = XElement.Load(externalAbsolutePath);

                    // Copy the external element's nodes into config (deep-copy!)
                    source.ReplaceAll(overrideSourceNode.Nodes());
                    // The target file is rewritten on disk, so its original contents are replaced
                    // for later loads as well.
                    source.Save(newPath, SaveOptions.DisableFormatting);
                }
            }
        }
    }
}
