using System;
using System.Reflection;
using System.Resources;
using System.Text;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// The enumeration translator class translates enumeration items
    /// in the local assembly resource.
    /// </summary>
    public class EnumTranslator
    {
        #region Public Methods

        //============================================================
        // TRANSLATE
        /// <summary>
        /// Use to translate an enumeration using the default resource 
        /// manager.
        /// </summary>
        //============================================================
        public static string Translate(Enum toTranslate)
        {
            return Translate(toTranslate, postfix: null);
        }

        //============================================================
        /// <summary>
        /// Used to translate an enumeration item into a string that the user can understand
        /// instead of the default enumeration value or name. 
        /// </summary>
        /// <param name="toTranslate">The enumeration class that should be translated into
        /// a string resource.</param>
        /// <param name="postfix">In the event that many enumeration items share the
        /// same name within the same project, the postfix provides a way to distinguish
        /// the variant. For example, "FooEnums.Bar.BarItem_dialog"</param>
        //============================================================
        public static string Translate(Enum toTranslate, string postfix)
        {
            return Translate(toTranslate, resources: null, postfix: postfix);
        }

        //============================================================
        /// <summary>
        /// Used to translate an enumeration item into a string that the user can understand
        /// instead of the default enumeration value or name.
        /// </summary>
        //============================================================
        public static string Translate(Enum toTranslate, ResourceManager resources)
        {
            return Translate(toTranslate, resources, postfix: null);
        }

        //============================================================
        /// <summary>
        /// Used to translate an enumeration item into a string that the user can understand
        /// instead of the default enumeration value or name.
        /// </summary>
        //============================================================
        public static string Translate(Enum toTranslate, ResourceManager resources, string postfix)
        {
            // A null enum yields null rather than the fallback name.
            if (toTranslate == null)
            {
                return null;
            }

            // When no resource manager is given, a new one is built from the enum's own assembly.
            return TranslateResource(toTranslate.GetType(), toTranslate, resources ?? GetManager(toTranslate), postfix);
        }

        //============================================================
        /// <summary>
        /// Returns the resource manager for the enum variable that 
        /// needs to be translated. <p />In a way, the 'translation' resources 
        /// can be interpreted as localization.
        /// </summary>
        //============================================================
        public static ResourceManager GetManager(Enum toTranslate)
        {
            return GetManager(toTranslate.GetType());
        }

        //============================================================
        // METHOD: GetManager
        /// <summary>
        /// Returns the resource manager for the enum type that 
        /// needs to be translated. <p />In a way, the 'translation' resources 
        /// can be interpreted as localization.
        /// </summary>
        //============================================================
        public static ResourceManager GetManager(Type enumType)
        {
            // The base name is the enum's namespace plus ".Properties.Resources", so the resource
            // file must sit in that namespace of the same assembly. A new manager is created on
            // each call.
            return new ResourceManager(enumType.Namespace + ".Properties.Resources", enumType.Assembly);
        }
        #endregion

        #region Private Methods

        //============================================================
        /// <summary>
        /// Looks up the resource for the enumeration value, falling back
        /// to the value's name when no resource is found.
        /// </summary>
        //============================================================
        private static string TranslateResource(Type enumType, object value, ResourceManager resources, string postfix)
        {
            // The key is type name, dot, member name, then the postfix, e.g. "ReportType.Full"
            // or "ReportType.Full_dialog". A null postfix adds nothing.
            var key = enumType.Name + "." + value + postfix;
            try
            {
                // A missing or empty entry falls through to the member name. A missing resource
                // file is also swallowed, so translation never throws for a missing entry.
                var text = resources.GetString(key);
                if (!string.IsNullOrEmpty(text))
                {
                    return text;
                }
            }
            catch (MissingManifestResourceException)
            {
            }

            // The fallback is the member name, or the number for a value with no named member.
            return value.ToString();
        }
        #endregion
    }
}
