using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using System.Web.Mvc;
using BrareTra.RALNOTEC.Embedded;
using BrareTra.RALNOTEC.Embedded.Enums;

namespace BrareTra.RALNOTEC.Web.Controllers
{
    /// <summary>
    /// The dropdowns of the Ricoh device's configuration page (CustomConfiguration).
    /// </summary>
    public partial class EmbeddedDeviceRicohController
    {
        private List<SelectListItem> GetLogLevelDropdown()
        {
            return Enum.GetValues(typeof(RicohEmbeddedLogLevel)).Cast<RicohEmbeddedLogLevel>()
                .Select(l => new SelectListItem { Text = l.ToString(), Value = ((int)l).ToString() }).ToList();
        }

        /// <summary>
        /// How often the device's application tries a call to this server again: none up to five times.
        /// </summary>
        private List<SelectListItem> GetRetriesDropdown()
        {
            return Enumerable.Range(0, 6).Select(n => new SelectListItem { Text = n.ToString(), Value = n.ToString() }).ToList();
        }

        /// <summary>
        /// The communication mode of the id given (its number or name); HTTP when none is given.
        /// </summary>
        private RicohEmbeddedServerCommunicationMode GetServerCommunicatonModeValue(object id)
        {
            return Enum.TryParse(Convert.ToString(id), out RicohEmbeddedServerCommunicationMode mode) ? mode : RicohEmbeddedServerCommunicationMode.HTTP;
        }

        /// <summary>
        /// The log level of the id given (its number or name); Normal when none is given.
        /// </summary>
        private RicohEmbeddedLogLevel GetLogLevel(object id)
        {
            return Enum.TryParse(Convert.ToString(id), out RicohEmbeddedLogLevel level) ? level : RicohEmbeddedLogLevel.Normal;
        }
    }
}

namespace BrareTra.RALNOTEC.Embedded.Enums
{
    /// <summary>
    /// How a Ricoh device's application reaches this server.
    /// </summary>
    public enum RicohEmbeddedServerCommunicationMode
    {
        HTTP,
        HTTPS
    }
}

namespace BrareTra.RALNOTEC.Enumerations
{
    /// <summary>
    /// The languages a device's application shows its screens in.
    /// </summary>
    public enum DeviceLanguage
    {
        [Display(Name = "English")] EN,
        [Display(Name = "Deutsch")] DE,
        [Display(Name = "Français")] FR,
        [Display(Name = "Español")] ES,
        [Display(Name = "Italiano")] IT,
        [Display(Name = "Nederlands")] NL,
        [Display(Name = "Русский")] RU
    }
}

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// An enum's values as a list shows them: the text of the value's Display attribute (else its
    /// name) and the value's name.
    /// </summary>
    public static class EnumHelper<T> where T : struct
    {
        public class Item
        {
            public T Value { get; set; }
            public string DisplayValue { get; set; }
            public string StringValue { get; set; }
        }

        public static string GetDisplayValue(T value)
        {
            var display = typeof(T).GetField(value.ToString())?.GetCustomAttribute<DisplayAttribute>();
            return display?.GetName() ?? value.ToString();
        }

        public static List<Item> GetList(params T[] values)
        {
            return values.Select(v => new Item { Value = v, DisplayValue = GetDisplayValue(v), StringValue = v.ToString() }).ToList();
        }
    }
}

namespace BrareTra.RALNOTEC.Extensions
{
    public static class MapExtensions
    {
        /// <summary>
        /// A new T with the values of the source's properties of the same name and type.
        /// </summary>
        public static T MapTo<T>(this object source) where T : new()
        {
            var target = new T();
            foreach (var to in typeof(T).GetProperties().Where(p => p.CanWrite))
            {
                var from = source.GetType().GetProperty(to.Name);
                if (from != null && from.CanRead && to.PropertyType.IsAssignableFrom(from.PropertyType))
                    to.SetValue(target, from.GetValue(source));
            }
            return target;
        }
    }
}
