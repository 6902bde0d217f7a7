using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web.Mvc;

namespace BrareTra.Web.Infrastructure
{
    public static class SelectListExtensions
    {
        /// <summary>
        /// The items as the options of a select: each item's text and value (the value in the invariant
        /// culture), the one whose value is the one given selected.
        /// </summary>
        public static List<SelectListItem> ToSelectList<T, TValue>(this IEnumerable<T> items, Func<T, string> text, Func<T, TValue> value, TValue selected)
        {
            return items.Select(i => new SelectListItem
            {
                Text = text(i),
                Value = Convert.ToString(value(i), CultureInfo.InvariantCulture),
                Selected = EqualityComparer<TValue>.Default.Equals(value(i), selected)
            }).ToList();
        }
    }
}
