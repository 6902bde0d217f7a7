// Resource class for the print profile labels (Models.PrintProfile), whose .resx no part holds; the strings are in Strings.resx beside it.
namespace BrareTra.RALNOTEC
{
    /// <summary>
    /// Static accessors for the Strings resource table; each property returns the text stored under
    /// a key equal to its own name.
    /// </summary>
    public class Strings
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Strings()
        {
        }

        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // The manager is built once, on first read, for the BrareTra.RALNOTEC.Strings base
                // name in this class's assembly, then reused by every property.
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("BrareTra.RALNOTEC.Strings", typeof(Strings).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// Setting Culture changes the language of every later read from this class; left null,
        /// lookups follow the thread's current UI culture.
        /// </summary>
        public static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>
        /// GetString gives null when the key is in neither the chosen culture's resources nor the
        /// neutral ones.
        /// </summary>
        public static string Name
        {
            get { return ResourceManager.GetString("Name", resourceCulture); }
        }

        public static string Track_Option
        {
            get { return ResourceManager.GetString("Track_Option", resourceCulture); }
        }

        public static string Track_Print_To_File
        {
            get { return ResourceManager.GetString("Track_Print_To_File", resourceCulture); }
        }

        public static string Count_As_Physical
        {
            get { return ResourceManager.GetString("Count_As_Physical", resourceCulture); }
        }

        /// <summary>
        /// The key string matches the property name exactly, underscores included. Renaming one
        /// without the other makes the lookup return null.
        /// </summary>
        public static string EmbeddedDeviceCreate_CreateOptions_No_Results
        {
            get { return ResourceManager.GetString("EmbeddedDeviceCreate_CreateOptions_No_Results", resourceCulture); }
        }

        public static string EmbeddedDeviceCreate_CreateOptions_User_Search_Placeholder
        {
            get { return ResourceManager.GetString("EmbeddedDeviceCreate_CreateOptions_User_Search_Placeholder", resourceCulture); }
        }

        public static string EmbeddedDeviceRicoh_Delegation_Post_Event_Error
        {
            get { return ResourceManager.GetString("EmbeddedDeviceRicoh_Delegation_Post_Event_Error", resourceCulture); }
        }
    }
}
