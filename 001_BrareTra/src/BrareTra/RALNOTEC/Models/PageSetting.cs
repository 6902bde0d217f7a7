namespace BrareTra.RALNOTEC.Models
{
    using System.Collections.Generic;

    /// <summary>
    /// Settings of a page by name: the fields a screen changes, or the values of a model taken
    /// before a change (SettingChangeLogger.LoadSetting).
    /// </summary>
    public class PageSetting : Dictionary<string, object>
    {
    }
}
