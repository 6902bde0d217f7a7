/*
 * Turns an enum value into display text by looking up a resource string keyed on the value's name,
 * and falls back to the value's own name when none is found. The overloads without a
 * ResourceManager get one through GetManager, which as written returns null, so those overloads
 * return the enum's ToString().
 */
using System;
using System.Web;
using System.Resources;

namespace BrareTra.RALNOTEC.Models
{
    public class EnumTranslator
    {
        private static EnumTranslator _enumTranslator =null;
        public static string Translate(Enum toTranslate)
        {
            return Translate(toTranslate, (string)null);
        }

        public static string Translate(Enum toTranslate, string postfix)
        {
            ResourceManager manager = GetManager(toTranslate);
            if (manager == null) return toTranslate.ToString();

            return Translate(toTranslate, manager, postfix);
        }

        public static string Translate(Enum toTranslate, ResourceManager resources)
        {
            return Translate(toTranslate, resources, null);
        }

        public static string Translate(Enum toTranslate, ResourceManager resources, string postfix)
        {
            string rc;

            // The key is Enum_ plus the value name plus the optional postfix. For example, Monday
            // with postfix _Short gives Enum_Monday_Short, and a null postfix adds nothing.
            rc = string.Format("Enum_{0}" + postfix, toTranslate.ToString());

            try
            {
                return resources.GetString(rc) ?? toTranslate.ToString();
            }
            catch
            {
                return toTranslate.ToString();
            }
        }

        public static ResourceManager GetManager(Enum toTranslate)
        {
            return GetManager(toTranslate.GetType());
        }

        public static ResourceManager GetManager(Type enumType) 
        {
            return null;
        }
    }
}
