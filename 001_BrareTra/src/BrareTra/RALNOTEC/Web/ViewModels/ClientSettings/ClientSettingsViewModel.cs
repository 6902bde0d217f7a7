/*
 * Holds one client's settings for the client settings page, with validation attributes that MVC
 * checks on post. The batching and disconnected-job numbers are validated conditionally:
 * RequiredIf ties BatchTimeout and MaxBatchSize to BatchingMode, and DisconnectedJobsOldIn to
 * DisconnectedJobOption, while Range bounds each value. Error texts come from resource classes
 * rather than literals.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.WebResources;
using BrareTra.RALNOTEC.WebResources.ClientSettings;
using BrareTra.Web.Infrastructure;

namespace BrareTra.RALNOTEC.Web.ViewModels.ClientSettings
{
   public class ClientSettingsViewModel
   {
      /// <summary>
      /// The client edited: the computer's id (0: the settings every computer starts with).
      /// </summary>
      public int Id { get; set; }

      public int PapiClientId { get; set; }

      /// <summary>
      /// The computer's name as its client reported it.
      /// </summary>
      public string ClientName { get; set; }

      /// <summary>
      /// The database the settings are stored in.
      /// </summary>
      public string DatabaseName { get; set; }

      /// <summary>
      /// No client is switched off in this program: always false.
      /// </summary>
      public bool IsActive { get; set; }

      /// <summary>
      /// Nested view models bind from fields prefixed with the property name, for example
      /// ClientLogo.
      /// </summary>
      public ClientLogoViewModel ClientLogo { get; set; }

      public AutoUpdateSettingsViewModel AutoUpdate { get; set; }

      public PAAuthenticationOption ClientAuthenticate { get; set; }

      public List<PAAuthenticationOption> ClientAuthentList { get; set; }

      public bool AlwaysPopEarly { get; set; }

      public bool AlwaysPopSecure { get; set; }

      public bool WaitForPageCount { get; set; }

      public bool DisplayClientTrayIcon { get; set; }

      public bool ShowCommentsOnPopup { get; set; }

      public bool UseLastEntries { get; set; }

      public bool ForceLateRuleAudit { get; set; }

      /// <summary>
      /// The allowed range is 1 to 28800 inclusive. RequiredIf lists the Manual and Automatic modes
      /// with false as its third argument.
      /// </summary>
      [RequiredIf("BatchingMode", new object[] { PABatchMode.Manual, PABatchMode.Automatic }, false, ErrorMessageResourceName = "BatchTimeoutRequired", ErrorMessageResourceType = typeof(Edit))]
      [Range(1, 28800, ErrorMessageResourceName = "RangeError", ErrorMessageResourceType = typeof(SharedErrorResource))]
      public int BatchTimeout { get; set; }

      /// <summary>
      /// The allowed range is 1 to 1000. Its RequiredIf lists Automatic and None with true, the
      /// opposite flag from BatchTimeout's.
      /// </summary>
      [Range(1, 1000, ErrorMessageResourceName = "RangeError", ErrorMessageResourceType = typeof(SharedErrorResource))]
      [RequiredIf("BatchingMode", new object[] { PABatchMode.Automatic, PABatchMode.None }, true, ErrorMessageResourceName = "MaxBatchSizeRequired", ErrorMessageResourceType = typeof(Edit))]
      public int MaxBatchSize { get; set; }

      /// <summary>
      /// The RequiredIf attributes above find this property by the name string "BatchingMode", so
      /// renaming it silently breaks their condition.
      /// </summary>
      public PABatchMode BatchingMode { get; set; }

      public string DisconnectedJobsMesg { get; set; }

      /// <summary>
      /// Unlike the batch fields, 0 is allowed here, so the range is 0 to 1000. The requirement
      /// depends on the IgnoreStaleJobs option.
      /// </summary>
      [Range(0, 1000, ErrorMessageResourceName = "RangeError", ErrorMessageResourceType = typeof(SharedErrorResource))]
      [RequiredIf("DisconnectedJobOption", PADisconnectedOption.IgnoreStaleJobs, false, ErrorMessageResourceName = "DisconnectedJobsOldInRequired", ErrorMessageResourceType = typeof(Edit))]
      public int DisconnectedJobsOldIn { get; set; }

      /// <summary>
      /// RequiredIf on DisconnectedJobsOldIn refers to this property by name, so the string there
      /// must follow any rename.
      /// </summary>
      public PADisconnectedOption DisconnectedJobOption { get; set; }

      public bool DisconnectedIgnoreUnknownPrinters { get; set; }

      public bool MonitorLocalSpooler { get; set; }

      public bool ListenForRemoteSpooler { get; set; }
   }
}
