using Microsoft.Win32;
using System;
using BrareTra.Common.WPF;

namespace BrareTra.RALNOTEC.BootstrapUI.Models
{
    /// <summary>
    /// Bit flags so features can be combined. All is the union of the three, and None means no
    /// feature is selected.
    /// </summary>
    [Flags]
    enum PAFeatureOptions
    {
        None = 0,
        Client = 1,
        WebServices = 2,
        WebAdmin = 4,
        All = Client | WebServices | WebAdmin,
    }

    /// <summary>
    /// Holds the answers from the setup screens and what was detected on the machine. A per-user
    /// registry key carries the answers across a reboot.
    /// </summary>
    class InstallerConfig
    {
        /// <summary>
        /// Path under HKEY_CURRENT_USER. The key exists only between StoreOptions and the next
        /// RestoreOptions or DeleteOptions.
        /// </summary>
        const string INSTALL_OPT_KEY = "Software\\BrareTra Infinite\\install";

        /// <summary>
        /// Constructor
        /// </summary>
        public InstallerConfig()
        {
            // IISOptions must exist before BuildDefaultClientUrl runs, because that method reads
            // its SSL port.
            IISOptions = new IISOptions();
            Features = PAFeatureOptions.All;
            BuildDefaultClientUrl();
        }

        /// <summary>
        /// Create a copy of our current configuration
        /// </summary>
        /// <returns></returns>
        public InstallerConfig Copy()
        {
            // MemberwiseClone shares reference members, so IISOptions and PreviousConfig are
            // copied again below to keep the copy independent of this instance.
            InstallerConfig copy = this.MemberwiseClone() as InstallerConfig;
            copy.IISOptions = this.IISOptions.Copy();
            if (this.PreviousConfig != null)
            {
                copy.PreviousConfig = this.PreviousConfig.Copy();
            }
            return copy;
        }

        /// <summary>
        /// Restore our options after a reboot.
        /// This only occurs after IIS is installed, anything else is a fresh start.
        /// </summary>
        public void RestoreOptions()
        {
            // Only a present key counts as a resumed run. With no key, every field keeps its
            // constructor default.
            bool restored = false;
            using (RegistryKey optKey = Registry.CurrentUser.OpenSubKey(INSTALL_OPT_KEY, false))
            {
                if (optKey != null)
                {
                    restored = true;
                    RebootResume = true;
                    InstallFolder = (string)optKey.GetValue("InstallFolder", "");
                    // The stored value is an int. The fallback is a boxed enum, which also unboxes
                    // to Int32 because int is its underlying type.
                    Features = (PAFeatureOptions)(Int32)optKey.GetValue("Features", PAFeatureOptions.All);

                    // SetValue writes a ushort as a string value, so Convert parses it instead of
                    // unboxing it. The fallbacks are ints. A stored port above 65535 throws
                    // OverflowException.
                    IISOptions.HttpPort = Convert.ToUInt16(optKey.GetValue("IISHttpPort", 80));
                    IISOptions.SSLPort = Convert.ToUInt16(optKey.GetValue("IISSslPort", 443));

                    ClientUrl = (string)optKey.GetValue("ClientUrl", "");

                    // Booleans are stored as 0 or 1, and only exactly 1 reads as true.
                    CreateDatabase = (int)optKey.GetValue("SQLCreateDatabase", 0) == 1;
                    UseSqlExpress = (int)optKey.GetValue("SQLUseExpress", 0) == 1;

                }
            }
            // The key is deleted once it has been read, so a later start without a new
            // StoreOptions begins from defaults.
            if (restored)
            {
                DeleteOptions();
            }
        }

        /// <summary>
        /// Store our options for a possible reboot
        /// </summary>
        public void StoreOptions()
        {
            // CreateSubKey opens the key if it already exists, so repeated calls overwrite the
            // same values.
            using (RegistryKey optKey = Registry.CurrentUser.CreateSubKey(INSTALL_OPT_KEY))
            {
                // SetValue rejects null, so InstallFolder must be set before storing.
                optKey.SetValue("InstallFolder", this.InstallFolder);
                optKey.SetValue("Features", (int)this.Features);
                optKey.SetValue("IISHttpPort", this.IISOptions.HttpPort);
                optKey.SetValue("IISSslPort", this.IISOptions.SSLPort);
                optKey.SetValue("ClientUrl", this.ClientUrl);
                optKey.SetValue("SQLCreateDatabase", this.CreateDatabase ? 1 : 0);
                optKey.SetValue("SQLUseExpress", this.UseSqlExpress ? 1 : 0);
            }
        }

        /// <summary>
        /// Cleanup
        /// </summary>
        public void DeleteOptions()
        {
            // DeleteSubKey throws when the key is absent. That and any other failure are ignored,
            // so this can be called without checking first.
            try
            {
                Registry.CurrentUser.DeleteSubKey(INSTALL_OPT_KEY);
            }
            catch { }
        }

        /// <summary>
        /// Flag indicating the OS is Windows Home Edition
        /// </summary>
        public bool OSHomeVersion { get; set; }

        /// <summary>
        /// Flag indicating that WebDAV is installed
        /// </summary>
        public bool WebDAVInstalled { get; set; }

        /// <summary>
        /// Configuration from the previous install, needed for ManagedInstaller Install/Modify
        /// </summary>
        public InstallerConfig PreviousConfig { get; set; }

        /// <summary>
        /// Flag resuming bootstrap after reboot.
        /// </summary>
        public bool RebootResume { get; set; }

        /// <summary>
        /// Get the currently installed features, if we are installing/upgrading
        /// </summary>
        public PAFeatureOptions InstalledFeatures
        {
            get
            {
                // With no previous install nothing counts as installed, so NewClientInstall is
                // true whenever Client is selected.
                if (PreviousConfig != null)
                    return PreviousConfig.Features;
                else
                    return PAFeatureOptions.None;
            }
        }

        /// <summary>
        /// Get/set the install folder
        /// </summary>
        public string InstallFolder { get; set; }

        /// <summary>
        /// Get/Set the install features
        /// </summary>
        public PAFeatureOptions Features { get; set; }

        /// <summary>
        /// Flag indicating an existing web install
        /// </summary>
        public bool ExistingWebInstall { get; set; }

        /// <summary>
        /// Get/Set IIS Options
        /// </summary>
        public IISOptions IISOptions { get; private set; }

        /// <summary>
        /// Get/Set Client URL
        /// </summary>
        public string ClientUrl { get; set; }

        /// <summary>
        /// Get the default BrareTra Folder
        /// </summary>
        public string DefaultProductFolder { get { return ("BrareTra Infinite\\"); } }

        /// <summary>
        /// Get/Set Create Database question answer
        /// </summary>
        public bool CreateDatabase { get; set; }

        /// <summary>
        /// Get/Set Use SQL Express question answer
        /// </summary>
        public bool UseSqlExpress { get; set; }

        /// <summary>
        /// Flag indicating SQL Express has been installed
        /// </summary>
        public bool SqlExpressInstalled { get; set; }

        #region "Installed Versions"

        /// <summary>
        /// Get/Set the installed Workflow version
        /// </summary>
        public Version PAWorkflowVersion { get; set; }

        /// <summary>
        /// Get/Set the installed Sharp version
        /// </summary>
        public Version PASharpVersion { get; set; }

        /// <summary>
        /// Get/Set the installed HP version
        /// </summary>
        public Version PAHPVersion { get; set; }

        /// <summary>
        /// Get/Set the installed Kyocera version
        /// </summary>
        public Version PAKMVersion { get; set; }

        /// <summary>
        /// Get/Set the installed Xerox version
        /// </summary>
        public Version PAXeroxVersion { get; set; }

        #endregion

        #region "Install Status"

        /// <summary>
        /// Flag indicating a Client Only install
        /// </summary>
        public bool ClientOnlyInstall
        {
            // True only when Client is the sole feature. Client combined with a web feature gives
            // false.
            get { return (this.Features == PAFeatureOptions.Client); }
        }

        /// <summary>
        /// Flag indicating we are installing the client for the first time
        /// </summary>
        public bool NewClientInstall
        {
            get { return this.Features.HasFlag(PAFeatureOptions.Client) && !this.InstalledFeatures.HasFlag(PAFeatureOptions.Client); }
        }

        /// <summary>
        /// Flag indicating we need to install SQL Express
        /// </summary>
        public bool InstallSqlExpress
        {
            // All four must hold: Express was chosen, a database is to be created, WebAdmin is
            // selected, and Express is not already present.
            get { return this.UseSqlExpress && this.Features.HasFlag(PAFeatureOptions.WebAdmin) && this.CreateDatabase && !this.SqlExpressInstalled; }
        }

        /// <summary>
        /// Flag indicating we need to install IIS Features
        /// </summary>
        public bool InstallIIS
        {
            // Any selection other than exactly Client needs IIS, including None.
            get { return this.Features != PAFeatureOptions.Client; }
        }

        /// <summary>
        /// Flag indicating we should always ask the user for web ports for installs and modifies
        /// </summary>
        /// <returns></returns>
        public bool AskForHttpPorts()
        {
            // Returns true when the user must be asked for ports, meaning they are still in use
            // after the fallback below.
            bool onPortInUse = false;
            // Ports are probed only for a first web install. If a web feature or web install
            // already exists, the current ports are kept and nothing is asked.
            if (!(this.InstalledFeatures.HasFlag(PAFeatureOptions.WebAdmin) || this.InstalledFeatures.HasFlag(PAFeatureOptions.WebServices)) && !this.ExistingWebInstall)
            {
                onPortInUse = this.IISOptions.CheckPortsInUse();
                // Only the default ports are replaced automatically. Ports the user chose are left
                // for the user to change.
                if (onPortInUse && !IISOptions.UsingNonStandardPorts)
                {
                    // Fallback pair. If it is also in use, the result stays true and 6320/6321
                    // remain set for the prompt.
                    this.IISOptions.HttpPort = 6320;
                    this.IISOptions.SSLPort = 6321;
                    onPortInUse = this.IISOptions.CheckPortsInUse();
                    if (!onPortInUse)
                    {
                        // The client URL embeds the SSL port, so it is rebuilt only when the
                        // fallback ports are free.
                        this.BuildDefaultClientUrl();
                    }
                }
            }
            else
                onPortInUse = false;

            return onPortInUse;
        }

        /// <summary>
        /// Build Default Client URl
        /// </summary>
        public void BuildDefaultClientUrl()
        {
            if (IISOptions.SSLPort != 443)
                ClientUrl = String.Format("https://{0}:{1}/Services", Environment.MachineName, this.IISOptions.SSLPort);
            else
                ClientUrl = String.Format("https://{0}/Services", Environment.MachineName);
        }
        #endregion
    }
}
