namespace BrareTra.RALNOTEC.WebResources.Licensing {
    /// <summary>
    ///   Une classe de ressource fortement typée destinée à la recherche de chaînes localisées, etc.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Activate {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal Activate() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager célèbre utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                global::System.Resources.ResourceManager temp = resourceMan;
                if ((object.ReferenceEquals(temp, null))) {
                    return null;
                }
                return temp;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return null;
            }
            set {
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Activate.
        /// </summary>
        public static string ActivateButtonText {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Company:.
        /// </summary>
        public static string CompanyLabel {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Customer Name:.
        /// </summary>
        public static string CustomerLabel {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Due to security and network considerations, please ensure you have received a confirmation email from our Activation Server before authorizing your server from this page. Your license key will not be sent by fax or phone..
        /// </summary>
        public static string FileActivationWarning {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à License File Activation.
        /// </summary>
        public static string FileTitle {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Host Name:.
        /// </summary>
        public static string HostNameLabel {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Internet License Activation.
        /// </summary>
        public static string InternetTitle {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Please enter a valid license file name..
        /// </summary>
        public static string InvalidNoLicenseFile {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à License Key:.
        /// </summary>
        public static string KeyLabel {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à License File Name:.
        /// </summary>
        public static string LicenseFileLabel {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à MAC Address(es):.
        /// </summary>
        public static string MACAddressLabel {
            get {
                return null;
            }
        }
    }
}
