using System;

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
        ///   Recherche une chaîne localisée semblable à I want to activate my license with the Activation Server.
        /// </summary>
        public static string ActivateFileButton {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Authorize and Activate!.
        /// </summary>
        public static string ActivateInternetButton {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Name.
        /// </summary>
        public static string CompanyLabel {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Available.
        /// </summary>
        public static string ConnectorAvailHeading {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Connector Name.
        /// </summary>
        public static string ConnectorNameHeading {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Used.
        /// </summary>
        public static string ConnectorUsedHeading {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Date Activated.
        /// </summary>
        public static string DateActivatedLabel {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Expiration Date.
        /// </summary>
        public static string DateExpiresLabel {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Never.
        /// </summary>
        public static string DateNever {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Last Validation.
        /// </summary>
        public static string DateValidatedLabel {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Embedded Licenses.
        /// </summary>
        public static string EmbeddedsHeading {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à PA7 Features.
        /// </summary>
        public static string FeaturesLabel {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à General Information.
        /// </summary>
        public static string GeneralHeading {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Server Host Name.
        /// </summary>
        public static string HostLabel {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Please enter a valid email address.
        /// </summary>
        public static string LicenseEmailAddressError {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à License Key.
        /// </summary>
        public static string LicenseKeyLabel {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à License State.
        /// </summary>
        public static string LicenseStateLabel {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à MAC Address(es).
        /// </summary>
        public static string MACAddressLabel {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à (None).
        /// </summary>
        public static string NoLicense {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Users Allowed.
        /// </summary>
        public static string NumberOfUsersLabel {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Refresh License.
        /// </summary>
        public static string RefreshButton {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Users Allowed.
        /// </summary>
        public static string ResellerLabel {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à License Status.
        /// </summary>
        public static string StatusHeading {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Please review your license settings.
        /// </summary>
        public static string SubTitle {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à PA7 License.
        /// </summary>
        public static string Title {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à (Unlimited).
        /// </summary>
        public static string UnlimitedUsers {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Users Activated.
        /// </summary>
        public static string UsersActivatedLabel {
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Connector Violation Action.
        /// </summary>
        public static string ViolationOptionLabel {
            get {
                return null;
            }
        }
    }
}
