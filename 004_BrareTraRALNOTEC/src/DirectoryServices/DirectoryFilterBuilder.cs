/*
 * Builds an LDAP search filter that ANDs together equality or substring conditions. Each Add
 * escapes the value and stores one parenthesised condition; ToString joins them in insertion
 * order, e.g. (&(cn=*smith*)(ou=Sales)). The parameter name is inserted as given.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.CompilerServices;

namespace BrareTra.RALNOTEC.DirectoryServices
{
    class DirectoryFilterBuilder
    {
        /// <summary>
        /// Conditions in the order they were added; there is no way to remove one.
        /// </summary>
        List<string> FilterConditions = new List<string>();


        [MethodImpl(MethodImplOptions.NoInlining)]
        public DirectoryFilterBuilder()
        {
            
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Add(string parameter, string value, bool contains = false)
        {
            value = EscapeFilterValue(value);
            // With contains set the value is wrapped in asterisks for a substring match. A null
            // value gives (parameter=).
            FilterConditions.Add("(" + parameter + "=" + ((!contains) ? value : "*" + value + "*") + ")");
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            // With no conditions the result is (&).
            return "(&" + string.Join("",FilterConditions) + ")";
        }

        /// <summary>
        /// Replaces backslash, parentheses and NUL with their \hh hex escapes; the asterisk is not
        /// escaped, so one inside the value still acts as a wildcard.
        /// </summary>
        internal static string EscapeFilterValue(string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;

            var sb = new StringBuilder();
            foreach (var ch in value)
            {
                switch (ch)
                {
                    case '\\':
                        sb.Append(@"\5c");
                        break;
                    case '(':
                        sb.Append(@"\28");
                        break;
                    case ')':
                        sb.Append(@"\29");
                        break;
                    case '\0':
                        sb.Append(@"\00");
                        break;
                    default:
                        sb.Append(ch);
                        break;
                }
            }
            return sb.ToString();
        }
    }
}
