// Resource class for the custom field form labels (Models.PACustomFieldType), whose .resx no part holds; the strings are in CustomFieldForm_Resources.resx beside it.
namespace BrareTra.RALNOTEC.Resources.User
{
    /// <summary>
    /// Static accessors for the two custom field form labels, read by key from the
    /// CustomFieldForm_Resources table.
    /// </summary>
    public class CustomFieldForm_Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal CustomFieldForm_Resources()
        {
        }

        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // The manager is created once on first use, with this class's namespace and name
                // as base name, and shared by both properties.
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("BrareTra.RALNOTEC.Resources.User.CustomFieldForm_Resources", typeof(CustomFieldForm_Resources).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// A null Culture, the starting value, makes lookups use the current UI culture; setting it
        /// affects every later read.
        /// </summary>
        public static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        public static string CustomFieldForm_LimitYes
        {
            get { return ResourceManager.GetString("CustomFieldForm_LimitYes", resourceCulture); }
        }

        public static string CustomFieldForm_LimitNo
        {
            get { return ResourceManager.GetString("CustomFieldForm_LimitNo", resourceCulture); }
        }
    }
}
