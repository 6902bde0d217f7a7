// Resource class for validation messages (Models.AutoUpdateSettings), whose .resx no part holds; the strings are in ValidationRuleStrings.resx beside it.
namespace BrareTra.RALNOTEC.GlobalResources
{
    /// <summary>
    /// Static accessors for the ValidationRuleStrings resource strings, looked up by key through
    /// one shared ResourceManager.
    /// </summary>
    public class ValidationRuleStrings
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal ValidationRuleStrings()
        {
        }

        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // The manager is created on first read and cached. Its base name must match the
                // embedded resource's full name, or lookups fail.
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("BrareTra.RALNOTEC.GlobalResources.ValidationRuleStrings", typeof(ValidationRuleStrings).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// Culture stays null until set, and a null culture makes GetString use the thread's
        /// current UI culture.
        /// </summary>
        public static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        public static string ErrorInvalidRange
        {
            get { return ResourceManager.GetString("ErrorInvalidRange", resourceCulture); }
        }
    }
}
