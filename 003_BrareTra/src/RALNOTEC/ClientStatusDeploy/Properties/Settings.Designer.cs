namespace BrareTra.RALNOTEC.ClientStatusDeploy.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "14.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ClientIsManaged {
            get {
                return ((bool)(this["ClientIsManaged"]));
            }
            set {
                this["ClientIsManaged"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::BrareTra.RALNOTEC.DTO.Preferences.SystemPreferences ClientManagingServer {
            get {
                return ((global::BrareTra.RALNOTEC.DTO.Preferences.SystemPreferences)(this["ClientManagingServer"]));
            }
            set {
                this["ClientManagingServer"] = value;
            }
        }
    }
}
