using System;
using System.ComponentModel;
using System.Linq;

namespace BrareTra.RALNOTEC.Localization
{
    /// <summary>
    /// The text an enum value is shown with: its [Description], else its name.
    /// </summary>
    public static class EnumDescription
    {
        public static string GetDescription(this Enum value)
        {
            var attribute = value.GetType().GetField(value.ToString())?.GetCustomAttributes(typeof(DescriptionAttribute), false).Cast<DescriptionAttribute>().FirstOrDefault();
            return attribute == null ? value.ToString() : attribute.Description;
        }
    }
}
