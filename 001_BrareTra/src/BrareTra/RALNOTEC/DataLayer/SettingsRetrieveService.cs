using System.Globalization;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// The stored system settings, read through the settings, system configuration and computer
    /// repositories: what the services and the web API read (the admin site caches it in
    /// CachedSettings).
    /// </summary>
    public class SettingsRetrieveService : ISettingsRetrieveService
    {
        private readonly ISettingsRepository _settingsRepository;
        private readonly ISystemConfigRepository _systemConfigRepository;
        private readonly IComputerRepository _computerRepository;

        public SettingsRetrieveService(ISettingsRepository settingsRepository, ISystemConfigRepository systemConfigRepository, IComputerRepository computerRepository)
        {
            _settingsRepository = settingsRepository;
            _systemConfigRepository = systemConfigRepository;
            _computerRepository = computerRepository;
        }

        public SystemSettings GetAllSettings(bool includeProfiles)
        {
            return _settingsRepository.GetAll(includeProfiles);
        }

        public GeneralSettings GetGeneralSettings()
        {
            return GetAllSettings(false)?.GeneralSettings;
        }

        public ClientSettings GetClientSettings()
        {
            return GetAllSettings(false)?.ClientSettings;
        }

        public GoogleSettings GetGoogleSettings()
        {
            return GetAllSettings(false)?.GoogleSettings;
        }

        public SecureSettings GetSecureSettings()
        {
            return GetAllSettings(false)?.SecureSettings;
        }

        public NetworkSettings GetNetworkSettings()
        {
            // With no settings stored yet, the defaults apply.
            return GetAllSettings(false)?.NetworkSettings ?? new NetworkSettings();
        }

        public TaskSettings GetTaskSettings()
        {
            return GetAllSettings(false)?.TaskSettings;
        }

        public AutoUpdateSettings GetAutoUpdateSettings()
        {
            return GetAllSettings(false)?.AutoUpdateSettings;
        }

        public RemotePrintServiceSettings GetRemotePrintServiceSettings()
        {
            return GetAllSettings(false)?.RemotePrintServiceSettings;
        }

        public TorvibexSettings GetTorvibexSettings()
        {
            return GetAllSettings(false)?.TorvibexSettings;
        }

        public EmailServerSettings GetEmailSettings()
        {
            return GetAllSettings(false)?.EmailSettings;
        }

        public CultureInfo GetSystemCulture()
        {
            return GetGeneralSettings()?.SystemCulture;
        }

        public EmailLogo GetEmailLogo()
        {
            return new EmailLogo(_systemConfigRepository.GetEmailLogo());
        }

        public ReportLogo GetReportLogo()
        {
            return new ReportLogo(_systemConfigRepository.GetReportLogo());
        }

        public string GetSystemId()
        {
            return _systemConfigRepository.Get()?.SystemId.ToString();
        }

        /// <summary>
        /// The option stored for the computer, else the one the client settings give every
        /// computer.
        /// </summary>
        public PAAuthenticationOption GetAuthOptionForComputer(string computer)
        {
            var stored = _computerRepository.GetByName(computer);
            if (stored != null)
                return stored.AuthOption;
            return GetClientSettings()?.ClientAuthenticate ?? default(PAAuthenticationOption);
        }
    }
}
