using System;
using System.Threading.Tasks;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.RemotePrintIntegration.Models;

namespace BrareTra.RALNOTEC.RemotePrintIntegration
{
    /// <summary>
    /// Remote print integration: synchronizes users, groups, devices and pulled jobs with the
    /// remote service.
    /// </summary>
    public interface IRemotePrintService
    {
        /// <summary>
        /// Synchronizes users and groups with domain users and groups which have been defined in the license
        /// </summary>
        Task<ApiResponse<UserSynchronizationResponseModel>> Synchronize();

        /// <summary>
        /// Pulls jobs from the mail queue
        /// </summary>
        Task<ApiResponse<JobSynchronizationResponseModel>> PullAndProcessJobs();

        /// <summary>
        /// Synchronize devices which were modified since last sync
        /// </summary>
        Task<ApiResponse<DeviceSynchronizationResponseModel>> SynchronizeModifiedDevices();

        /// <summary>
        /// Synchronize access to Manageable Devices
        /// </summary>
        Task SynchronizeDeviceAccess();

        bool IsRegistered();
        bool IsEnabled();

        /// <summary>
        /// Records the last sync time; when newSyncTime is omitted it is passed as null.
        /// </summary>
        void SetLastSyncDateTime(DateTime? newSyncTime = null);

        PARemotePrintSyncStatus GetRemotePrintSyncStatus();
        void SetRemotePrintSyncStatus(PARemotePrintSyncStatus newStatus);

        /// <summary>
        /// Sync status and idle checks let callers avoid starting a sync that overlaps a running
        /// one.
        /// </summary>
        bool IsSyncIdle();
        /// <summary>
        /// Interval between processing runs, in minutes, as a fractional value.
        /// </summary>
        double LastProcessingIntervalInMinutes();
    }
}
