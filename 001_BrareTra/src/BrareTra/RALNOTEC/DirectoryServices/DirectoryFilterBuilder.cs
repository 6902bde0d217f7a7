/*
 * Builds an LDAP search filter string from attribute=value clauses. Each added value goes through
 * DirectoryContext.EscapeValue, and attribute names are used as given. ToString combines two or
 * more clauses with AND and returns a single clause unchanged. With no clauses it returns a filter
 * that matches any samAccountName.
 */
namespace BrareTra.RALNOTEC.DirectoryServices
{
    using System.Collections.Generic;

    internal class DirectoryFilterBuilder
    {
        private List<string> _filter;

        public DirectoryFilterBuilder()
        {
            _filter = new List<string>();
        }

        public void Add(string parameter, string value, bool contains = false)
        {
            if (contains)
            {
                // Setting contains wraps the value in wildcards, so Add("mail", "x", true) gives
                // (mail=*x*).
                _filter.Add(string.Format("({0}=*{1}*)", parameter, DirectoryContext.EscapeValue(value)));
                return;
            }

            _filter.Add(string.Format("({0}={1})", parameter, DirectoryContext.EscapeValue(value)));
        }

        public override string ToString()
        {
            var f = string.Empty;

            // Add("cn", "bob") followed by Add("mail", "x", true) produces (&(cn=bob)(mail=*x*)).
            if (_filter.Count > 1)
            {
                f = "(&";

                foreach (var filter in _filter)
                {
                    f += filter;
                }

                f += ")";

            }
            else if (_filter.Count == 1)
			{
                f = _filter[0];
            }

            if (f == string.Empty)
            {
                return "(samAccountName=*)";
            }

            return f;
        }
    }
}
