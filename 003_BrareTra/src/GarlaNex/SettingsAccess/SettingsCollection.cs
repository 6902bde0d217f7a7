/*
 * Gathers settings into a private list of strings, one per Add call, each joining name, value and
 * flag with underscores.
 */
using System.Collections.Generic;

namespace GarlaNex.SettingsAccess
{
    class SettingsCollection
    {
        List<string> settings;

        public SettingsCollection()
        {
            settings = new List<string>();
        }

        public void Add(string name, string value, bool flag = false)
        {
            // For example, Add("Port", "80") stores "Port_80_False", since a bool concatenates as
            // "False".
            settings.Add(name + "_" + value + "_" + flag);
        }

        public override string ToString()
        {
            return "";
        }
    }
}
