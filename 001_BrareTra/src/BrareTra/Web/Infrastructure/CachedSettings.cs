/*
 * Serves system settings and license state to the web layer from two caches, loading from backing
 * services when a cache has nothing. All state is static: Setup binds the data, setup and license
 * services and the two cache stores, and the settings and license members then read through them,
 * so Setup has to run before any such lookup. Settings reads go through _get, which tries the
 * settings store and falls back to _get_stored; _get_stored loads from the data service, writes
 * the result back and stamps the time. License reads go through _get_license and
 * RefreshLicensingAsync in the same way, building a CachedLicense from a validation result and the
 * current license. A DateTimeHint attribute for methods and properties is declared alongside.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using AutoMapper;
using Ninject;
using BrareTra.RALNOTEC;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.DirectoryServices;
using BrareTra.RALNOTEC.Helpers;
using BrareTra.RALNOTEC.Licensing;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.Web.Infrastructure
{
    /// <summary>
    /// Instances hold no state of their own; they expose the shared static caches through the three
    /// interfaces, so any number of instances see the same data.
    /// </summary>
    public class CachedSettings : ISettingsRetrieveService, INotificationSettingsProvider, IDirectoryCredentialsSource
    {

        /// <summary>
        /// Holds the cached SystemSettings; it is dereferenced without a null check, so Setup must
        /// bind it before the first settings read.
        /// </summary>
        private static ICachedSettingsStore _cacheStore;
        /// <summary>
        /// Holds the last CachedLicense; RefreshLicensingAsync overwrites it and _get_license reads
        /// it.
        /// </summary>
        private static ICachedLicenseStore _licenseCacheStore;
        /// <summary>
        /// Source of full settings, logos and server lookups; _get_stored and the logo getters
        /// tolerate it being null, but the pass-through getters throw NullReferenceException if it
        /// is null.
        /// </summary>
        private static ISettingsRetrieveService _dataService;
        private static ISetupService _setupService;
        private static ILicenseService _licenseService;
        /// <summary>
        /// UTC time of the last load from the data service, set by _get_stored; DateTime.MinValue
        /// until the first load.
        /// </summary>
        private static DateTime _timeCached;

        private static ReaderWriterLockSlim _classLock = null;
        private static SemaphoreSlim _slimLock = null;
        private static DateTime _lastCheckForChanges;

        internal static CachedSettings _instance;

        /// <summary>
        /// Replaces every dependency at once for the whole process, so all instances switch
        /// together. It loads nothing itself; the first settings read does that through
        /// _get_stored.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void Setup(ISettingsRetrieveService dataService, ISetupService setupService, ILicenseService licenseService, ICachedSettingsStore settingsStore, ICachedLicenseStore licenseStore)
        {
            _dataService = dataService;
            _setupService = setupService;
            _licenseService = licenseService;
            _cacheStore = settingsStore;
            _licenseCacheStore = licenseStore;
        }

        /// <summary>
        /// Bypasses the settings store and reloads from the data service, which also overwrites the
        /// store, so later plain reads get the new copy.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static SystemSettings RefreshSettings()
        {
            return _get(true);
        }

        /// <summary>
        /// Builds a fresh CachedLicense and overwrites the license store with it. A caller-supplied
        /// licenseResult is used as is; only when it is null is the license fetched and validated
        /// again.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static async Task<CachedLicense> RefreshLicensingAsync(bool forceRefresh = false, LicenseValidateResult licenseResult = null)
        {

            licenseResult = licenseResult ?? await _licenseService.GetAndValidateLicenseAsync().ConfigureAwait(false);
            var license = _licenseService.GetLicense();
            // With no license, the entry falls back to no features, zero DaysToFix, no embedded
            // support and DateTime.MinValue for LastNotified, while validity and warning state
            // still come from licenseResult.
            var cached = new CachedLicense
            {
                LicenseValid = licenseResult.Success,
                ValidState = licenseResult.ValidState,
                DoWarning = licenseResult.DoWarning,
                Features = license == null ? PALicenseFeatures.None : license.Features,
                DaysToFix = license == null ? 0 : license.DaysToFix,
                SupportsEmbedded = license != null && license.SupportsEmbedded,
                LastNotified = license == null ? DateTime.MinValue : license.LastNotified
            };
            // The store is written before returning, so a refresh from any caller replaces what
            // License returns next.
            _licenseCacheStore.Store(cached);
            return cached;
        }

        /// <summary>
        /// Creates the lock objects once per process; the service and store fields start null and
        /// stay so until Setup runs.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static CachedSettings()
        {
            _instance = null;
            _cacheStore = null;
            _dataService = null;
            _timeCached = DateTime.MinValue;
            _licenseCacheStore = null;
            _setupService = null;
            _licenseService = null;


            _classLock = new ReaderWriterLockSlim();
            _slimLock = new SemaphoreSlim(1, 1);
        }

        public static bool GoogleEnabled
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
        }

        public static bool RemotePrintServiceEnabled
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
        }

        public static int NumberDecimalPlaces
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return 0;
            }
        }

        public static PANetworkType NetworkType
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return default(PANetworkType);
            }
        }


        public static PACustomFieldSearchDefault CustomFieldSearchDefault
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return default(PACustomFieldSearchDefault);
            }
        }

        public static int SystemLocaleId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return 0;
            }
        }

        public static bool AllowSingleFactor
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
        }

        public static String SystemLocaleName
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
        }

        public static bool IsSetupComplete
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
        }

        public static bool RequireSSL
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
        }


        /// <summary>
        /// Runs the async lookup on a thread-pool thread and blocks on it, so the awaits inside do
        /// not need the calling request's synchronization context to resume.
        /// GetAwaiter().GetResult() rethrows the original exception rather than wrapping it in an
        /// AggregateException.
        /// </summary>
        public static CachedLicense License
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return Task.Run(() => _get_license()).GetAwaiter().GetResult();
            }
        }

        /// <summary>
        /// For example, _get(false) with a stored copy returns that copy untouched; if the store
        /// returns null, or forceUpdate is true, it loads through _get_stored instead.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static SystemSettings _get(bool forceUpdate = false)
        {
            return (forceUpdate ? null : _get_local()) ?? _get_stored();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static SystemSettings _get_local()
        {
            return _cacheStore.Get();
        }

        /// <summary>
        /// Always asks for profiles to be included and stores whatever comes back, null included.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static SystemSettings _get_stored()
        {
            // Without a settings store (none bound yet) the settings' defaults apply.
            var settings = _dataService?.GetAllSettings(true);
            _cacheStore.Store(settings);
            // Stamped only after the store write returns; if Store throws, the previous time is
            // kept.
            _timeCached = DateTime.UtcNow;
            return settings;
        }

        /// <summary>
        /// The store is read only when neither forceRefresh nor licenseResult is given. For
        /// example, License calls this with defaults, so a cached entry is returned and only an
        /// empty store leads to RefreshLicensingAsync.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static async Task<CachedLicense> _get_license(bool forceRefresh = false, LicenseValidateResult licenseResult = null)
        {
            var cached = forceRefresh || licenseResult != null ? null : _licenseCacheStore.Get();
            return cached ?? await RefreshLicensingAsync(forceRefresh, licenseResult).ConfigureAwait(false);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public String GetSystemId()
        {
            return null;
        }

        /// <summary>
        /// These pass straight to the bound data service with no caching.
        /// </summary>
        public ApiServer GetApiServer()
        {
            return _dataService.GetApiServer();
        }

        public string GetServerId()
        {
            return _dataService.GetServerId();
        }

        public string GetQueueName()
        {
            return _dataService.GetQueueName();
        }

        public int GetRecentUserPageNumber(int userId)
        {
            return _dataService.GetRecentUserPageNumber(userId);
        }

        public Dictionary<int, string> GetAvailableCardFormats()
        {
            return _dataService.GetAvailableCardFormats();
        }

        /// <summary>
        /// Returns the cached copy, which _get_stored always loads with profiles included, so
        /// includeProfiles does not change the result.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SystemSettings GetAllSettings(bool includeProfiles)
        {
            return _get();
        }

        /// <summary>
        /// Like the section getters below, this yields null when no settings are cached or can be
        /// loaded.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public GeneralSettings GetGeneralSettings()
        {
            return _get()?.GeneralSettings;
        }

        /// <summary>
        /// With no general settings this returns a DateTimePreference with its own defaults;
        /// otherwise it copies the default date format, time format and time zone name from the
        /// general settings.
        /// </summary>
        public DateTimePreference GetDateTimePreference()
        {
            var settings = GetGeneralSettings();
            return settings == null ? new DateTimePreference() : new DateTimePreference { DateFormat = settings.DefaultDateFormat, TimeFormat = settings.DefaultTimeFormat, TimeZoneName = settings.DefaultTimeZoneName };
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CultureInfo GetSystemCulture()
        {
            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public EmailServerSettings GetEmailSettings()
        {
            return _get()?.EmailSettings;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ClientSettings GetClientSettings()
        {
            return _get()?.ClientSettings;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public GoogleSettings GetGoogleSettings()
        {
            return _get()?.GoogleSettings;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public RemotePrintServiceSettings GetRemotePrintServiceSettings()
        {
            return _get()?.RemotePrintServiceSettings;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TorvibexSettings GetTorvibexSettings()
        {
            return _get()?.TorvibexSettings;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SecureSettings GetSecureSettings()
        {
            return _get()?.SecureSettings;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public NetworkSettings GetNetworkSettings()
        {
            // With no settings stored yet, the defaults apply.
            return _get()?.NetworkSettings ?? new NetworkSettings();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public AutoUpdateSettings GetAutoUpdateSettings()
        {
            return _get()?.AutoUpdateSettings;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TaskSettings GetTaskSettings()
        {
            return _get()?.TaskSettings;
        }

        /// <summary>
        /// The logos are read from the data service on every call, not cached; with no data service
        /// bound the result is null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public EmailLogo GetEmailLogo()
        {
            return _dataService?.GetEmailLogo();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ReportLogo GetReportLogo()
        {
            return _dataService?.GetReportLogo();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PAAuthenticationOption GetAuthOptionForComputer(String computer)
        {
            return default(PAAuthenticationOption);
        }

        /// <summary>
        /// The directory account the network settings keep (DirectorySettings' DomainUsername and
        /// DomainPassword, set on the domain authentication page), as the data layer reads it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool GetDirectoryCredentials(out String userName, out String password)
        {
            // A new DataLayerCredentialsSource is built around this instance on every call, and
            // its result and out values are passed through unchanged.
            return new DataLayerCredentialsSource(this).GetDirectoryCredentials(out userName, out password);
        }
    }

    /// <summary>
    /// Marks a method or property with a date-time formatting hint; it may appear once per member
    /// and is inherited by overriding members.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class DateTimeHint : Attribute
    {
        private PADateTimeFormatOption _option;
        private bool _convertUTC;
        private static DateTimeHint _defaultHint;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DateTimeHint()
        {
        }

        public PADateTimeFormatOption Option
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return default(PADateTimeFormatOption);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public bool ConvertUTC
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }
        }
    }
}
