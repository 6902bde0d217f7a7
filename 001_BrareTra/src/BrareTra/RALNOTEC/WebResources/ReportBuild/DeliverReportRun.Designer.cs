namespace BrareTra.RALNOTEC.WebResources.ReportBuild {
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Resources;
    using System.Runtime.CompilerServices;
    
    
    [DebuggerNonUserCode()]
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    public class DeliverReportRun {
        
        private static ResourceManager resourceMan;
        
        private static CultureInfo resourceCulture;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal DeliverReportRun() {
            
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static System.Resources.ResourceManager ResourceManager {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    ResourceManager temp = new ResourceManager("BrareTra.RALNOTEC.WebResources.ReportBuild.DeliverReportRun", typeof(DeliverReportRun).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static System.Globalization.CultureInfo Culture {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return resourceCulture;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                resourceCulture = value;
            }
        }
        
        public static string DestinationLabel {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("DestinationLabel", resourceCulture);
            }
        }
        
        public static string EmailSettingsError {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("EmailSettingsError", resourceCulture);
            }
        }
        
        public static string SendButtonText {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SendButtonText", resourceCulture);
            }
        }
        
        public static string Title {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("Title", resourceCulture);
            }
        }
    }
}
