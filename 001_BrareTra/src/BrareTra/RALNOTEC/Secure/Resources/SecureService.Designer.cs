namespace BrareTra.RALNOTEC.Secure.Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class SecureService {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal SecureService() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BrareTra.PA7.Secure.Resources.SecureService", typeof(SecureService).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string CannotCalculateExpiryDate {
            get {
                return ResourceManager.GetString("CannotCalculateExpiryDate", resourceCulture);
            }
        }
        
        internal static string CannotDeleteAllReleaseJobsExist {
            get {
                return ResourceManager.GetString("CannotDeleteAllReleaseJobsExist", resourceCulture);
            }
        }
        
        internal static string CannotDeleteReleaseJobsExist {
            get {
                return ResourceManager.GetString("CannotDeleteReleaseJobsExist", resourceCulture);
            }
        }
        
        internal static string CannotFindAnonymousJob {
            get {
                return ResourceManager.GetString("CannotFindAnonymousJob", resourceCulture);
            }
        }
        
        internal static string CannotIncrementReleaseCount {
            get {
                return ResourceManager.GetString("CannotIncrementReleaseCount", resourceCulture);
            }
        }
        
        internal static string DuplicateReleaseCode {
            get {
                return ResourceManager.GetString("DuplicateReleaseCode", resourceCulture);
            }
        }
        
        internal static string ExpiryDateExceedsMaxFormat {
            get {
                return ResourceManager.GetString("ExpiryDateExceedsMaxFormat", resourceCulture);
            }
        }
        
        internal static string InvalidCustomValue {
            get {
                return ResourceManager.GetString("InvalidCustomValue", resourceCulture);
            }
        }
        
        internal static string MissingCustomValues {
            get {
                return ResourceManager.GetString("MissingCustomValues", resourceCulture);
            }
        }
    }
}
