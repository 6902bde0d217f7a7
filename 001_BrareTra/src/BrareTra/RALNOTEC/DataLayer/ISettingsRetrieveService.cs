using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Interface for the Settings Retrieve Service
    /// </summary>
    public interface ISettingsRetrieveService : INotificationSettingsProvider
    {
        /// <summary>
        /// Gets all the system settings.
        /// </summary>
        /// <param name="includeProfiles">True to include the user, security, and print profiles, and false otherwise.</param>
        /// <returns></returns>
        SystemSettings GetAllSettings(bool includeProfiles);
        /// <summary>
        /// Each getter below returns one section of the system settings.
        /// </summary>
        GeneralSettings GetGeneralSettings();        
        /// <summary>The system's date, time and time zone formats (the general settings' defaults).</summary>
        DateTimePreference GetDateTimePreference();
        ClientSettings GetClientSettings();
        GoogleSettings GetGoogleSettings();
        SecureSettings GetSecureSettings();
        NetworkSettings GetNetworkSettings();
        TaskSettings GetTaskSettings();
        AutoUpdateSettings GetAutoUpdateSettings();
        RemotePrintServiceSettings GetRemotePrintServiceSettings();
        /// <summary>
        /// Returns the Torvibex Hub section, which UpdateTorvibexHubSettings writes.
        /// </summary>
        TorvibexSettings GetTorvibexSettings();

        /// <summary>
        /// Retrieves the current report logo set up in the database.
        /// </summary>
        /// <returns></returns>
        ReportLogo GetReportLogo();

        /// <summary>
        /// Retrieves the unique system id.
        /// </summary>
        /// <returns></returns>
        string GetSystemId();

        /// <summary>
        /// The queue server row of this machine, its id, and the name of the queue (its spool
        /// name) the release service's secure job clean-up walks (app setting QueueName).
        /// </summary>
        ApiServer GetApiServer();
        string GetServerId();
        string GetQueueName();

        /// <summary>
        /// The job grid's page (from 1) the user last looked at.
        /// </summary>
        int GetRecentUserPageNumber(int userId);

        /// <summary>
        /// Retrieves the active PAAuthOption for the given computer.
        /// </summary>
        /// <param name="computer"></param>
        /// <returns></returns>
        PAAuthenticationOption GetAuthOptionForComputer(string computer);        

        /// <summary>
        /// The card formats a card may be read in, by number (PACardReaderFormat) and name.
        /// </summary>
        Dictionary<int, string> GetAvailableCardFormats();
    }
}
