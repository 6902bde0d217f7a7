namespace BrareTra.RALNOTEC.WebResources.Servers {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Edit {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal Edit() {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BrareTra.PA7.WebResources.Servers.Edit", typeof(Edit).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return resourceCulture; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { resourceCulture = value; }
        }

        public static string ConfirmDisableRemotePrintGateway {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString("ConfirmDisableRemotePrintGateway", resourceCulture); }
        }

        public static string ConfirmEnableRemotePrintGateway {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString("ConfirmEnableRemotePrintGateway", resourceCulture); }
        }

        public static string DescriptionLabel {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString("DescriptionLabel", resourceCulture); }
        }

        public static string HostLabel {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString("HostLabel", resourceCulture); }
        }

        public static string PageHeaderFormat {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString("PageHeaderFormat", resourceCulture); }
        }

        public static string PayloadPathLabel {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString("PayloadPathLabel", resourceCulture); }
        }

        public static string PayloadPathWarning {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString("PayloadPathWarning", resourceCulture); }
        }

        public static string QueueServerLabel {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString("QueueServerLabel", resourceCulture); }
        }

        public static string Reachable {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString("Reachable", resourceCulture); }
        }

        public static string RemotePrintMonitorWarning {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString("RemotePrintMonitorWarning", resourceCulture); }
        }

        public static string RemotePrintServerLabel {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString("RemotePrintServerLabel", resourceCulture); }
        }

        public static string ServerHeading {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString("ServerHeading", resourceCulture); }
        }

        public static string ServicesUrlLabel {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString("ServicesUrlLabel", resourceCulture); }
        }

        public static string SpoolerMonitorLabel {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString("SpoolerMonitorLabel", resourceCulture); }
        }

        public static string StatisticsHeading {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString("StatisticsHeading", resourceCulture); }
        }

        public static string Title {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString("Title", resourceCulture); }
        }

        public static string Unreachable {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString("Unreachable", resourceCulture); }
        }
    }
}
