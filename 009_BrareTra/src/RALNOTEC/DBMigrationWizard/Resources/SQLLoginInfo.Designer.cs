namespace BrareTra.RALNOTEC.DBMigrationWizard.Resources {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public class SQLLoginInfo {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal SQLLoginInfo() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("BrareTra.RALNOTEC.DBMigrationWizard.Resources.SQLLoginInfo", typeof(SQLLoginInfo).Assembly);
                }
                return resourceMan;
            }
        }
        
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter the name of the database..
        /// </summary>
        public static string InvalidDatabaseNameRequired {
            get {
                return ResourceManager.GetString("InvalidDatabaseNameRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter the name of the SQL Server..
        /// </summary>
        public static string InvalidServerNameRequired {
            get {
                return ResourceManager.GetString("InvalidServerNameRequired", resourceCulture);
            }
        }
    }
}
