namespace BrareTra.RALNOTEC.WebResources.NetworkSettings {
    /// <summary>
    ///   Classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ChangeNetworkType {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal ChangeNetworkType() {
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
        ///   Recherche une chaîne localisée semblable à Cancel.
        /// </summary>
        public static string CancelButtonText {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Change.
        /// </summary>
        public static string ChangeButtonText {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Enter credentials to authenticate and {0} with your operator.
        /// </summary>
        public static string InstructionsFormat {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à enter username here.
        /// </summary>
        public static string NamePlaceholder {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Please enter a password.
        /// </summary>
        public static string PasswordMissingError {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à enter password here.
        /// </summary>
        public static string PasswordPlaceholder {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Authenticate.
        /// </summary>
        public static string Title {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Please enter a username.
        /// </summary>
        public static string UsernameMissingError {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à WARNING: Changing the network setting type may disconnect from your network and interrupt your store.  
        ///
        ///We strongly recommended that you do this while the store is closed as you may lose connectivity with devices and the web interface in the process..
        /// </summary>
        public static string WarningText {
            get {
                return null;
            }
        }
    }
}
