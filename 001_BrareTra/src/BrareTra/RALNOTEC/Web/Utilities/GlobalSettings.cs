using System;
using System.Web.Configuration;
using BrareTra.BZ;

namespace BrareTra.RALNOTEC.Web.Utilities
{
    /// <summary>
    /// The site's settings the queue's tree and group pages read: the layout they are drawn in.
    /// </summary>
    public static class GlobalSettings
    {
        public static string Layout
        {
            get { return Application.Instance.UILayoutName; }
        }
    }

    /// <summary>
    /// Names a member of a view's type, the key its settings are stored under.
    /// </summary>
    public static class Component
    {
        public static string TypeMemberName(Type type, string member)
        {
            return type.Name + "_" + member;
        }
    }

    /// <summary>
    /// The site's application settings (Web.config appSettings) read as numbers.
    /// </summary>
    public class SettingsManager
    {
        /// <summary>The setting's value; the default where it is missing or no number.</summary>
        public int GetSetting(string key, int defaultValue)
        {
            int value;
            return int.TryParse(WebConfigurationManager.AppSettings[key], out value) ? value : defaultValue;
        }
    }
}
