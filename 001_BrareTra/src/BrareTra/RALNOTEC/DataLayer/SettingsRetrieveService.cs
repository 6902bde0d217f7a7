using System.Collections.Generic;
using System.Globalization;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// The stored system settings, read through the settings, system configuration and computer
    /// repositories: what the services and the web API read (the admin site caches it in
    /// CachedSettings).
    /// </summary>
    public class SettingsRetrieveService : BaseService, ISettingsRetrieveService
    {
        public SettingsRetrieveService()
            : base(new UnitOfWorkFactory(), new RepositoryFactory())
        {
        }

        public SettingsRetrieveService(BrareTra.Common.DataLayer.IUnitOfWorkFactory unitOfWorkFactory, BrareTra.Common.DataLayer.IRepositoryFactory repositoryFactory)
            : base(unitOfWorkFactory, repositoryFactory)
        {
        }

        /// <summary>
        /// Reads through a repository of a fresh unit of work, so every call sees the stored
        /// values as they are now.
        /// </summary>
        private TResult Read<TRepository, TResult>(System.Func<TRepository, TResult> read) where TRepository : class
        {
            using (var uow = _unitOfWorkFactory.CreateUnitOfWork())
            {
                return read(_repositoryFactory.Create<TRepository>(uow));
            }
        }

        /// <summary>
        /// The user's preferences' RecentPageNumber; the first page without one.
        /// </summary>
        public int GetRecentUserPageNumber(int userId)
        {
            return System.Math.Max(1, Read<IUserRepository, UserPreference>(repo => repo.GetPreferences(userId))?.RecentPageNumber ?? 1);
        }

        public SystemSettings GetAllSettings(bool includeProfiles)
        {
            return Read<ISettingsRepository, SystemSettings>(repo => repo.GetAll(includeProfiles));
        }

        public GeneralSettings GetGeneralSettings()
        {
            return GetAllSettings(false)?.GeneralSettings;
        }

        public DateTimePreference GetDateTimePreference()
        {
            var settings = GetGeneralSettings();
            return settings == null ? new DateTimePreference() : new DateTimePreference { DateFormat = settings.DefaultDateFormat, TimeFormat = settings.DefaultTimeFormat, TimeZoneName = settings.DefaultTimeZoneName };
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
            return new EmailLogo(Read<ISystemConfigRepository, byte[]>(repo => repo.GetEmailLogo()));
        }

        public ReportLogo GetReportLogo()
        {
            return new ReportLogo(Read<ISystemConfigRepository, byte[]>(repo => repo.GetReportLogo()));
        }

        public string GetSystemId()
        {
            return Read<ISystemConfigRepository, SystemConfig>(repo => repo.Get())?.SystemId.ToString();
        }

        public ApiServer GetApiServer()
        {
            return new QueueService(_unitOfWorkFactory, _repositoryFactory).GetQueueServer(System.Environment.MachineName);
        }

        public string GetServerId()
        {
            return GetApiServer()?.ApiServerId.ToString();
        }

        public string GetQueueName()
        {
            return System.Configuration.ConfigurationManager.AppSettings["QueueName"];
        }

        /// <summary>
        /// The option stored for the computer, else the one the client settings give every
        /// computer.
        /// </summary>
        public PAAuthenticationOption GetAuthOptionForComputer(string computer)
        {
            var stored = Read<IComputerRepository, Computer>(repo => repo.GetByName(computer));
            if (stored != null)
                return stored.AuthOption;
            return GetClientSettings()?.ClientAuthenticate ?? default(PAAuthenticationOption);
        }

        /// <summary>
        /// The formats the card parser reads (CardReaderSettings.ParseCard); the custom one only
        /// once the network settings hold its definition, which CardReaderSettings.Validate asks of it.
        /// </summary>
        public Dictionary<int, string> GetAvailableCardFormats()
        {
            var formats = new Dictionary<int, string>
            {
                { (int)PACardReaderFormat.Unknown, "Standard Unknown" },
                { (int)PACardReaderFormat.MagStripeTrack2, "Standard Mag-Stripe Track 2" },
                { (int)PACardReaderFormat.Serial, "Serial / COM" },
                { (int)PACardReaderFormat.ParityCheck, "Parity Check" }
            };
            if (!string.IsNullOrWhiteSpace(GetNetworkSettings().ReaderSettings?.CardReaderCustom))
                formats.Add((int)PACardReaderFormat.MagStripeCustom, "Mag-Stripe Custom");
            return formats;
        }
    }
}
