/*
 * Validates and stores the system settings as groups of one settings record. Each group update
 * reads the stored record, replaces that one group and writes the whole record back through the
 * settings repository in its own committed unit of work. Logos go to the system configuration row
 * through the same Write helper. The async members do their work synchronously and return
 * completed tasks. The Google token, single-factor and client logo helpers build a changed group
 * and reuse the group update path, so validation always applies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrareTra.Common.DataLayer;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Reads and writes the system settings: each group is validated, then stored with the others
    /// in the one settings record (SettingsRepository); the logos go to the system configuration.
    /// </summary>
    public class SettingsService : SettingsRetrieveService, ISettingsService
    {
        public SettingsService()
        {
        }

        public SettingsService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory)
            : base(unitOfWorkFactory, repositoryFactory)
        {
        }

        public TransactionCode GetChargeCode(int id)
        {
            // The id is cast directly to PAJobType, so it must be one of that enum's numeric
            // values.
            return new TransactionCodeService(_unitOfWorkFactory).Get((PAJobType)id);
        }

        /// <summary>
        /// Creates the repository on a new unit of work and commits only after write returns. An
        /// exception skips the commit, and disposing the unit of work follows.
        /// </summary>
        private void Write<TRepository>(Action<TRepository> write) where TRepository : class
        {
            using (var uow = _unitOfWorkFactory.CreateUnitOfWork())
            {
                write(_repositoryFactory.Create<TRepository>(uow));
                uow.Commit();
            }
        }

        /// <summary>
        /// Validates the group, sets it on the stored settings (new settings when none are stored)
        /// and writes them back.
        /// </summary>
        private ValidateResult UpdateGroup(IModelValidate toUpdate, Action<SystemSettings> set)
        {
            // A null result from Validate is replaced by a new ValidateResult. On failure nothing
            // is read or written.
            var result = toUpdate.Validate() ?? new ValidateResult();
            if (!result.Success)
                return result;
            // When no record is stored, the group goes into new SystemSettings whose other groups
            // keep their defaults.
            var settings = GetAllSettings(false) ?? new SystemSettings();
            set(settings);
            Write<ISettingsRepository>(repo => repo.CreateUpdateAll(settings));
            return result;
        }

        public ValidateResult UpdateGeneralSettings(GeneralSettings toUpdate) { return UpdateGroup(toUpdate, s => s.GeneralSettings = toUpdate); }

        public ValidateResult UpdateEmailSettings(EmailServerSettings toUpdate) { return UpdateGroup(toUpdate, s => s.EmailSettings = toUpdate); }

        public ValidateResult UpdateClientSettings(ClientSettings toUpdate) { return UpdateGroup(toUpdate, s => s.ClientSettings = toUpdate); }

        public ValidateResult UpdateGoogleSettings(GoogleSettings toUpdate) { return UpdateGroup(toUpdate, s => s.GoogleSettings = toUpdate); }

        public System.Threading.Tasks.Task<GoogleSettings> GetGoogleSettingsAsync(int id)
        {
            // The id does not select anything: the single stored record is read, and a new
            // GoogleSettings stands in when none is stored.
            return System.Threading.Tasks.Task.FromResult(GetGoogleSettings() ?? new GoogleSettings());
        }

        public System.Threading.Tasks.Task<SecureSettings> GetSettingsAsync(int id)
        {
            return System.Threading.Tasks.Task.FromResult(GetSecureSettings() ?? new SecureSettings());
        }

        public System.Threading.Tasks.Task<ValidateResult> UpdateAsync(SecureSettings toUpdate)
        {
            return System.Threading.Tasks.Task.FromResult(UpdateSecureSettings(toUpdate));
        }

        /// <summary>
        /// The access and refresh tokens are kept on the Google settings' user token.
        /// </summary>
        public System.Threading.Tasks.Task<GoogleSettingsToken> GetGoogleSettingsTokenAsync(PAGoogleTokenType tokenType)
        {
            // RefreshToken selects the refresh token, and every other token type selects the
            // access token. Null is returned when that token is not stored. The expiry is always
            // the stored access token's.
            var stored = GetGoogleSettings()?.UserToken;
            var token = tokenType == PAGoogleTokenType.RefreshToken ? stored?.RefreshToken : stored?.AuthToken;
            return System.Threading.Tasks.Task.FromResult(token == null ? null
                : new GoogleSettingsToken { Token = token, TokenType = tokenType, AuthTokenExpires = stored.AuthTokenExpires });
        }

        /// <summary>
        /// Missing settings and a missing user token are created first. Only the one token is
        /// replaced, the expiry is left unchanged, and the save goes through UpdateGoogleSettings,
        /// so validation can still reject it.
        /// </summary>
        public ValidateResult SaveGoogleSettingsToken(GoogleSettingsToken token)
        {
            var settings = GetGoogleSettings() ?? new GoogleSettings();
            settings.UserToken = settings.UserToken ?? new GoogleSettingsToken();
            if (token.TokenType == PAGoogleTokenType.RefreshToken)
                settings.UserToken.RefreshToken = token.Token;
            else
                settings.UserToken.AuthToken = token.Token;
            return UpdateGoogleSettings(settings);
        }

        public ValidateResult UpdateTorvibexHubSettings(TorvibexSettings toUpdate) { return UpdateGroup(toUpdate, s => s.TorvibexSettings = toUpdate); }

        public ValidateResult UpdateSecureSettings(SecureSettings toUpdate) { return UpdateGroup(toUpdate, s => s.SecureSettings = toUpdate); }

        public ValidateResult UpdateNetworkSettings(NetworkSettings toUpdate) { return UpdateGroup(toUpdate, s => s.NetworkSettings = toUpdate); }

        public ValidateResult UpdateTaskSettings(TaskSettings toUpdate) { return UpdateGroup(toUpdate, s => s.TaskSettings = toUpdate); }

        public ValidateResult UpdateAutoUpdateSettings(AutoUpdateSettings toUpdate) { return UpdateGroup(toUpdate, s => s.AutoUpdateSettings = toUpdate); }

        public ValidateResult UpdateRemotePrintServiceSettings(RemotePrintServiceSettings toUpdate) { return UpdateGroup(toUpdate, s => s.RemotePrintServiceSettings = toUpdate); }

        /// <summary>
        /// Replaces the whole stored record with toUpdate, so every group in it is written, not
        /// only changed ones.
        /// </summary>
        public ValidateResult UpdateAllSettings(SystemSettings toUpdate)
        {
            var result = toUpdate.Validate() ?? new ValidateResult();
            if (result.Success)
                Write<ISettingsRepository>(repo => repo.CreateUpdateAll(toUpdate));
            return result;
        }

        public ValidateResult UpdateReportLogo(byte[] imageData)
        {
            // Passing null stores no report logo, which is how ResetReportLogo works.
            Write<ISystemConfigRepository>(repo => repo.UpdateReportLogo(imageData));
            return new ValidateResult();
        }

        public ValidateResult ResetReportLogo()
        {
            return UpdateReportLogo(null);
        }

        public ValidateResult UpdateEmailLogo(byte[] imageData)
        {
            Write<ISystemConfigRepository>(repo => repo.UpdateEmailLogo(imageData));
            return new ValidateResult();
        }

        public ValidateResult ResetEamilLogo()
        {
            return UpdateEmailLogo(null);
        }

        public List<User> GetAdministratorUsersWithPIN()
        {
            using (var uow = _unitOfWorkFactory.CreateUnitOfWork())
                return _repositoryFactory.Create<IUserRepository>(uow).ListAdminsWithPIN();
        }

        /// <summary>The client logo is kept in the system configuration row (SystemConfig.ClientLogo*).</summary>
        public ClientLogo GetClientLogo()
        {
            using (var uow = _unitOfWorkFactory.CreateUnitOfWork())
                return _repositoryFactory.Create<ISystemConfigRepository>(uow).Get().ClientLogo;
        }

        public ValidateResult UpdateClientLogo(ClientLogo toUpdate)
        {
            // Sets the logo on the configuration row returned inside the unit of work, which Write
            // then commits. No validation is done.
            Write<ISystemConfigRepository>(repo => repo.Get().ClientLogo = toUpdate);
            return new ValidateResult();
        }

        public ValidateResult SetClientLogoData(string logoData)
        {
            var result = new ValidateResult();
            byte[] logo;
            try
            {
                // Everything up to the first comma is dropped, so "data:image/png;base64,AAAA"
                // keeps "AAAA". With no comma, IndexOf gives -1 and the whole string is decoded.
                logo = Convert.FromBase64String(logoData.Substring(logoData.IndexOf(',') + 1));
            }
            catch (FormatException)
            {
                result.AddError("The logo is no base64 image data.", "logoData");
                return result;
            }
            // The change time is stored in UTC.
            return UpdateClientLogo(new ClientLogo { Logo = logo, LastChanged = DateTime.UtcNow });
        }

        public ValidateResult DisableSingleFactorAuth()
        {
            // Reads the stored network settings, clears the flag and saves through
            // UpdateNetworkSettings, so the group is revalidated.
            var network = GetNetworkSettings();
            network.AllowSingleFactor = false;
            return UpdateNetworkSettings(network);
        }

        public System.Threading.Tasks.Task<DMLocalDeviceInfoList> GetLocalPrintersForSiteAndCompAsnc(int siteId, Guid guidSite, int computerId, string computerName)
        {
            // All printers are loaded and filtered in memory to local connections whose Host
            // equals computerName, ignoring case.
            var printers = _unitOfWorkFactory.Read(_repositoryFactory, (IPrinterRepository repo) => repo.ListAll());
            var local = printers.Where(p => p.ConnectionType == PAPrintConnectType.Local && string.Equals(p.Host, computerName, StringComparison.OrdinalIgnoreCase));
            return System.Threading.Tasks.Task.FromResult(DMLocalDeviceInfoList.ForSite(guidSite, local));
        }

        /// <summary>
        /// The code and the display name are free text; canApprove changes nothing, as this
        /// program's computers need no approval.
        /// </summary>
        public ValidateResult ValidateComputer(int id, string authenticationCode, string tonerCartridgeGuid, string pacDisplayName, PAAuthenticationOption authenticationOption, bool canApprove)
        {
            // Every check runs, so one result can carry several errors, each under its own field
            // name.
            var result = new ValidateResult();
            if (_unitOfWorkFactory.Read(_repositoryFactory, (IComputerRepository repo) => repo.GetById(id)) == null)
                result.AddError("The computer is not found.", "ComputerId");
            // The option must be a defined enum value and lie below Standard in value.
            if (!GetAuthenticationOptions().Contains(authenticationOption) || authenticationOption >= PAAuthenticationOption.Standard)
                result.AddError("This authentication option is not one a client offers.", "AuthOption");
            // An empty or null toner cartridge guid is accepted. Any other text must parse as a
            // Guid.
            if (!string.IsNullOrEmpty(tonerCartridgeGuid) && !Guid.TryParse(tonerCartridgeGuid, out _))
                result.AddError("The toner cartridge is no guid.", "TonerCartridgeGuid");
            return result;
        }

        public List<PAAuthenticationOption> GetAuthenticationOptions()
        {
            // Enum.GetValues returns every defined option sorted by value.
            return Enum.GetValues(typeof(PAAuthenticationOption)).Cast<PAAuthenticationOption>().ToList();
        }
    }
}
