using System;
using System.Configuration;
using System.IO;

namespace BrareTra.RALNOTEC.TaskRunner
{
    /// <summary>
    /// Log folders of the server programs: &lt;root&gt;/braretra/logs/&lt;program&gt;, the root being
    /// the LogsRoot app setting, else the folder the program runs from.
    /// </summary>
    internal static class AppHelpers
    {
        /// <summary>
        /// The admin web site's log folder name.
        /// </summary>
        public const string WebLogDirectory = "Web";

        public static string GetLogPath(string startPath, string directory)
        {
            var root = string.IsNullOrEmpty(startPath)
                ? ConfigurationManager.AppSettings["LogsRoot"] ?? AppDomain.CurrentDomain.BaseDirectory
                : startPath;
            return Path.Combine(root, "braretra", "logs", directory);
        }
    }
}
