/*
 * Extension that labels an enum value with its DescriptionAttribute text, falling back to the
 * value's name.
 */
using System;
using System.ComponentModel;
using System.Linq;

namespace BrareTra.RALNOTEC.Models
{
    public static class EnumHelper
    {
        /// <summary>An enum value's Description attribute, else its name.</summary>
        public static string GetEnumDescription(this Enum value)
        {
            // A combined flags value or an undefined number matches no field, so field is null and
            // the name is returned. For example, an undefined 5 returns "5".
            var field = value.GetType().GetField(value.ToString());
            var description = field?.GetCustomAttributes(typeof(DescriptionAttribute), false).OfType<DescriptionAttribute>().FirstOrDefault();
            return description != null ? description.Description : value.ToString();
        }
    }
}
