namespace BrareTra.RALNOTEC.WebResources.Rule {
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Resources;
    using System.Runtime.CompilerServices;
    
    
    [DebuggerNonUserCode()]
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    public class Index {
        
        private static ResourceManager resourceMan;
        
        private static CultureInfo resourceCulture;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Index() {
            
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static System.Resources.ResourceManager ResourceManager {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    ResourceManager temp = new ResourceManager("BrareTra.RALNOTEC.WebResources.Rule.Index", typeof(Index).Assembly);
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
        
        public static string DeleteMessageText {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("DeleteMessageText", resourceCulture);
            }
        }
        
        public static string EnabledHeader {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("EnabledHeader", resourceCulture);
            }
        }
        
        public static string InvalidRuleErrorTooltip {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("InvalidRuleErrorTooltip", resourceCulture);
            }
        }
        
        public static string NoRules {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("NoRules", resourceCulture);
            }
        }
        
        public static string OrderHeader {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("OrderHeader", resourceCulture);
            }
        }
        
        public static string PageCaption {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("PageCaption", resourceCulture);
            }
        }
        
        public static string PageTitle {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("PageTitle", resourceCulture);
            }
        }
        
        public static string RuleNameHeader {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("RuleNameHeader", resourceCulture);
            }
        }
        
        public static string StopProcessingHeader {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("StopProcessingHeader", resourceCulture);
            }
        }
    }
}
