using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using System.Web.Mvc;
using BrareTra.RALNOTEC.Localization;

namespace ASP
{
    /// <summary>
    /// Enums as the precompiled views show them (the job export settings dialog, the user export
    /// list): a select list of an enum's members and a member's name.
    /// </summary>
    public static class EnumUtils
    {
        /// <summary>
        /// One item per member of the enum: its name as the value, its display name as the text.
        /// </summary>
        public static IEnumerable<SelectListItem> GetSelectListWithNamesFor<T>() where T : struct
        {
            return Enum.GetNames(typeof(T)).Select(name => new SelectListItem { Value = name, Text = GetDisplayName((Enum)Enum.Parse(typeof(T), name)) }).ToList();
        }

        /// <summary>
        /// The member's [Display] name, else its [Description], else its own name.
        /// </summary>
        public static string GetDisplayName(Enum value)
        {
            var display = value.GetType().GetField(value.ToString())?.GetCustomAttribute<DisplayAttribute>();
            return display != null ? display.GetName() : value.GetDescription();
        }
    }

    /// <summary>
    /// Values handed to the pages' scripts.
    /// </summary>
    public static class WebUtils
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// A UTC time as a script's Date takes it (milliseconds since 1970-01-01 UTC); null for none.
        /// </summary>
        public static long? JavascriptUTCTimeAttribute(DateTime? utcTime)
        {
            if (utcTime == null)
                return null;
            return (long)(DateTime.SpecifyKind(utcTime.Value, DateTimeKind.Utc) - Epoch).TotalMilliseconds;
        }
    }
}
