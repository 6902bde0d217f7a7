/*
 * Turns an enum type's members, or a given list of them, into SelectListItems. Each item's Value
 * is the member's integer and its Text is the translated or plain name, optionally sorted by text
 * and given a suffix. The selected-value overloads call the matching base overload and copy each
 * item, marking those whose Value parses to selectedValue. The sequences are lazy, so translation,
 * conversion and any exception happen when the caller enumerates them, and again on each new
 * enumeration.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Web.Mvc;
using BrareTra.RALNOTEC.Utilities.Cache;
using System.Linq.Expressions;
using System.Resources;
using System.Data;
using BrareTra.RALNOTEC.Models;
namespace BrareTra.Web.Infrastructure
{
    public class EnumDropdownHelper {
        
         public static IEnumerable<SelectListItem> DropdownBuilder<TEnum>(bool translate = true, Func<TEnum, bool> filter = null, bool sort = false, string postfix = null, ResourceManager translateWith = null)
        {
            // This check runs at call time, before the lazy query, so a non-enum TEnum fails here
            // rather than during enumeration.
            if (!typeof(TEnum).IsEnum)
                throw new ArgumentException("TEnum must be an enumerated type");

            if (filter == null)
                filter = x => true;

            // Enum.GetValues yields every declared value, and members that share a value each
            // yield an item. Convert.ToInt32 throws OverflowException for a value outside int
            // range, such as a long member set to 5000000000.
            var items = Enum.GetValues(typeof(TEnum))
                .Cast<TEnum>()
                .Where(filter) // optional filter
                .Select(element => new SelectListItem
                {
                    Text = translate
                        ? new ResourcesStringBuilder<TEnum>(Convert.ToString(element), translateWith).ToString()
                        : element.ToString(),
                    Value = Convert.ToInt32(element).ToString()
                });

            // Sorting uses the final Text, so translated names are ordered by their translation.
            // It runs before the postfix, which adds the same suffix to every item.
            if (sort)
                items = items.OrderBy(l => l.Text);

            // With postfix "kg", the Text "Weight" becomes "Weight kg". A null or empty postfix
            // leaves Text as it is.
            if (postfix != null && postfix != string.Empty)
            {
                items = items.Select(l => new SelectListItem
                {
                    Text = l.Text + " " + postfix,
                    Value = l.Value
                });
            }

            return items;
        }
        public static IEnumerable<SelectListItem> DropdownBuilder<TEnum>(int selectedValue, bool translate = true, Func<TEnum, bool> filter = null, bool sort = false, string postfix = null, ResourceManager translateWith = null)
        {
            // Value holds the member's integer as text, so it is parsed back to compare with
            // selectedValue. If nothing matches, no item is selected; if several items match, each
            // is selected.
            var items = DropdownBuilder(translate, filter, sort, postfix, translateWith).Select(p => new SelectListItem
            {
                Selected = Convert.ToInt32(p.Value) == selectedValue,
                Text = p.Text,
                Value = p.Value.ToString()
            });

            return items;
        }
        public static IEnumerable<SelectListItem> DropdownBuilder<TEnum>(List<TEnum> buildFrom, bool translate = true, bool sort = false, string postfix = null, ResourceManager translateWith = null)
        {
            if (!typeof(TEnum).IsEnum)
                throw new ArgumentException("TEnum must be an enumerated type");

            // Items follow buildFrom's order with duplicates kept, and the enum check above is the
            // only validation.
            var items = buildFrom.Cast<TEnum>()
                .Select(element => new SelectListItem
                {
                    Text = translate
                        ? new ResourcesStringBuilder<TEnum>(Convert.ToString(element), translateWith).ToString()
                        : element.ToString(),
                    Value = Convert.ToInt32(element).ToString()
                });

            if (sort)
                items = items.OrderBy(l => l.Text);

            if (postfix != null && postfix != string.Empty)
            {
                items = items.Select(l => new SelectListItem
                {
                    Text = l.Text + " " + postfix,
                    Value = l.Value
                });
            }

            return items;
        }
        public static IEnumerable<SelectListItem> DropdownBuilder<TEnum>(int selectedValue, List<TEnum> buildFrom, bool translate = true, bool sort = false, string postfix = null, ResourceManager translateWith = null)
        {
            var items = DropdownBuilder(buildFrom, translate, sort, postfix, translateWith).Select(p => new SelectListItem
            {
                Selected = Convert.ToInt32(p.Value) == selectedValue,
                Text = p.Text,
                Value = p.Value.ToString()
            });

            return items;
        }
    }
}
