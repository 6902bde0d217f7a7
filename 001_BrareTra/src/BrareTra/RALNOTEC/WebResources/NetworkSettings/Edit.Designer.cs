namespace BrareTra.RALNOTEC.WebResources.NetworkSettings {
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
    public class Edit {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal Edit() {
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
        ///   Recherche une chaîne localisée semblable à Please enter a value {1} and {2}.
        /// </summary>
        public static string ActiveDirectoryDaysError {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Active Directory Cleanup.
        /// </summary>
        public static string ActiveDirectoryPanelHeader {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Authenticate by card only.
        /// </summary>
        public static string AllowSingleFactorLabel {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Automatically cleanup the after how many days.
        /// </summary>
        public static string AutoCleanupActiveDirectoryDaysLable {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Auto-cleanup old Active Directory devices.
        /// </summary>
        public static string AutoCleanupActiveDirectoryLabel {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Automatically cleanup PCs in Active Directory at about.
        /// </summary>
        public static string AutoCleanupActiveDirectoryTimeLabel {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Custom regex</value>.
        /// </summary>
        public static string CardReaderCustomLabel {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Card Format.
        /// </summary>
        public static string CardReaderFormatLabel {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Card Reader Configuration.
        /// </summary>
        public static string CardReaderHeading {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Card Reader Result Format.
        /// </summary>
        public static string CardReaderResultLabel {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Test card.
        /// </summary>
        public static string CardReaderTestLabel {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à If Auto-Cleanup is enabled, the task will run the next time the service is restarted or at the time specified..
        /// </summary>
        public static string CleanupTaskDetailsMessage {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Domain Authentication.
        /// </summary>
        public static string DomainAuthenticationHeader {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Domain Account Password.
        /// </summary>
        public static string DomainPasswordLabel {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Domain Account Username.
        /// </summary>
        public static string DomainUsernameLabel {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Please enter the new domain account password.
        /// </summary>
        public static string EmptyPasswordError {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Last Ran.
        /// </summary>
        public static string LastRunLabel {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Network Protocol.
        /// </summary>
        public static string NetworkTypeLabel {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à PIN Result Label.
        /// </summary>
        public static string PINLabelLabel {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Authentication PIN Password Label.
        /// </summary>
        public static string PINPasswordLabelLabel {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à This setting should match what is configured on the device..
        /// </summary>
        public static string RequireSSLConfirm {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Require HTTPS.
        /// </summary>
        public static string RequireSSLLabel {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Please review your settings.
        /// </summary>
        public static string SubTitle {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Expiration date not entered, enter a valid date or clear the option..
        /// </summary>
        public static string TestCardInstructions {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Network Settings.
        /// </summary>
        public static string Title {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Web Authentication Expiry.
        /// </summary>
        public static string TokenExpiryLabel {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Web Authentication Username.
        /// </summary>
        public static string WebAuthOptionLabel {
            get {
                return null;
            }
        }
    }
}
