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

        /// <summary>The setting's value as its type; its default where it is missing.</summary>
        public T GetSetting<T>(GlobalSetting<T> setting)
        {
            string value = WebConfigurationManager.AppSettings[setting.Key];
            return value == null ? setting.Default : (T)Convert.ChangeType(value, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    /// <summary>A site setting: its appSettings key and its value where none is set.</summary>
    public class GlobalSetting<T>
    {
        public GlobalSetting(string key, T defaultValue) { Key = key; Default = defaultValue; }

        public string Key { get; private set; }
        public T Default { get; private set; }
    }

    /// <summary>
    /// The settings of the queue's remote print groups form: whether the groups come from the
    /// directory (its tree script), and the hint and link text above them (none set: empty).
    /// </summary>
    public static class GlobalSetting
    {
        public static readonly GlobalSetting<bool> UseADGroups = new GlobalSetting<bool>("UseADGroups", false);
        public static readonly GlobalSetting<string> UseADGroupsHintText = new GlobalSetting<string>("UseADGroupsHintText", "");
        public static readonly GlobalSetting<string> UseADGroupsLink = new GlobalSetting<string>("UseADGroupsLink", "");
    }
}
