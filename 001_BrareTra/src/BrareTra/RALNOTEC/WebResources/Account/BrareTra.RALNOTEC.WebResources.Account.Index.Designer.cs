namespace BrareTra.RALNOTEC.WebResources.Account {
    
    
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres, à la recherche des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    public class Index {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Index() {
        }

        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BrareTra.RALNOTEC.WebResources.Account.Index", typeof(Index).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Budgets.
        /// </summary>
        public static string BudgetsHeading {
            get {
                return ResourceManager.GetString("BudgetsHeading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Format des dates.
        /// </summary>
        public static string DateFormatLabel {
            get {
                return ResourceManager.GetString("DateFormatLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Préférences de date.
        /// </summary>
        public static string DatePreferencesHeading {
            get {
                return ResourceManager.GetString("DatePreferencesHeading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à L&apos;adresse électronique fournie n&apos;est pas valide..
        /// </summary>
        public static string EmailAddressError {
            get {
                return ResourceManager.GetString("EmailAddressError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Une des adresses électroniques fournies n&apos;est pas valide..
        /// </summary>
        public static string EmailAddressListError {
            get {
                return ResourceManager.GetString("EmailAddressListError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Comptes Google.
        /// </summary>
        public static string GoogleAccountsLabel {
            get {
                return ResourceManager.GetString("GoogleAccountsLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Masquer le NIP.
        /// </summary>
        public static string HidePinButton {
            get {
                return ResourceManager.GetString("HidePinButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Adresse électronique.
        /// </summary>
        public static string PrimaryEmailLabel {
            get {
                return ResourceManager.GetString("PrimaryEmailLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impressions N&amp;B :.
        /// </summary>
        public static string RemainingBWPagesLabel {
            get {
                return ResourceManager.GetString("RemainingBWPagesLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impressions couleurs :.
        /// </summary>
        public static string RemainingColorPagesLabel {
            get {
                return ResourceManager.GetString("RemainingColorPagesLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Budget courant:.
        /// </summary>
        public static string RemainingCostLabel {
            get {
                return ResourceManager.GetString("RemainingCostLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Total des impressions :.
        /// </summary>
        public static string RemainingPagesLabel {
            get {
                return ResourceManager.GetString("RemainingPagesLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Modifier le NIP/ mot de passage.
        /// </summary>
        public static string SetPINPasswordButtonFormat {
            get {
                return ResourceManager.GetString("SetPINPasswordButtonFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Préférences.
        /// </summary>
        public static string SettingsHeading {
            get {
                return ResourceManager.GetString("SettingsHeading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Afficher le NIP.
        /// </summary>
        public static string ShowPinButton {
            get {
                return ResourceManager.GetString("ShowPinButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Modifier les détails de votre compte.
        /// </summary>
        public static string SubTitle {
            get {
                return ResourceManager.GetString("SubTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Format des heures.
        /// </summary>
        public static string TimeDisplayLabel {
            get {
                return ResourceManager.GetString("TimeDisplayLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Compte.
        /// </summary>
        public static string Title {
            get {
                return ResourceManager.GetString("Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Afficher l&apos;heure en utilisant le cadran des 24 heures.
        /// </summary>
        public static string Use24HourLabel {
            get {
                return ResourceManager.GetString("Use24HourLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Utiliser les préférences du Compte principal (plus rapide).
        /// </summary>
        public static string UseDefaultLabel {
            get {
                return ResourceManager.GetString("UseDefaultLabel", resourceCulture);
            }
        }
    }
}
