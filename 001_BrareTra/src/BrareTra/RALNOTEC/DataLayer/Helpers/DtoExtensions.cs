using System;
using BrareTra.RALNOTEC.Common;

namespace BrareTra.RALNOTEC.DataLayer.Helpers
{
    public static class DtoExtensions
    {
        /// <summary>The object copied into another class by member name (SafeMapper); null stays null.</summary>
        public static TTo ToOtherDto<TFrom, TTo>(this TFrom from) where TFrom : class
        {
            return from == null ? default(TTo) : SafeMapper.Map<TFrom, TTo>(from);
        }

        public static bool EqualsCaseInsensitive(this string value, string other)
        {
            return string.Equals(value, other, StringComparison.OrdinalIgnoreCase);
        }
    }
}
