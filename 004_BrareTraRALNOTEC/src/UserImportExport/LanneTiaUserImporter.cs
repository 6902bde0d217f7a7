using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BrareTra.RALNOTEC.Core;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Logging;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;
using BrareTra.RALNOTEC.Utility;

namespace BrareTra.RALNOTEC.UserImportExport
{
  /// <summary>
  /// A provides the ability to handle files that export from RENVEDEX, as RALNOTEC does not support them. 
  /// </summary>
  public class LanneTiaUserImporter : FileBaseUserImporter, IFileImporter
  {
    public LanneTiaUserImporter() : base()
    {

    }

    public LanneTiaUserImporter(IUserService userService, IUserProfileService userProfileService, ISecurityProfileService securityProfileService, ISettingsRetrieveService settingsService, IUserImportExportService userImportExportService, IGroupService groupService)
      : base(userService, userProfileService, securityProfileService, settingsService, userImportExportService, groupService)
    {
    }

    public IFileImportSource ImportFrom
    {
      get
      {
        return new BasicFileImportSource();
      }
    }

    /// <summary>
    /// Perform the import.
    /// </summary>
    /// <param name="concierge"></param>
    /// <returns></returns>
    public override async Task<PATaskResult> ExecuteAsync(IPATaskConcierge concierge)
    {
      if (concierge == null)
        throw new ArgumentNullException("concierge");

      try
      {
        // The import is synchronous and runs on a thread-pool thread; when settings or folders are
        // null it is given a null file list.
        var result = await Task.Run(() => PerformImport(concierge, _settings?.Folders?.ToList())).ConfigureAwait(false);

        // The task only counts as a success when at least one file was processed; no files means a
        // failed result.
        if (result.ProcessedFiles.Any())
        {
          Cleanup();
          return new PATaskResult(true, String.Format("Imported {0} RENVEDEX User Files.", result.ProcessedFiles.Count));
        }
        else
        {
          return new PATaskResult(String.Format("{0} - Task has failed/interrupted. Could not process any RENVEDEX User Files", result.ProcessedFiles.Count));
        }

      }
      catch (Exception ex)
      {
        // Any exception becomes a failed result stamped with the UTC time, so it never reaches the
        // caller.
        return new PATaskResult(string.Format("{0} - Task has failed/interrupted {1}", DateTime.Now.ToUniversalTime(), ex.ToString()));
      }
    }

    public ImportFileResult PerformImport(IPATaskConcierge concierge, List<string> collectedFiles)
    {
      return PerformFileImport(concierge, collectedFiles);
    }

    /// <summary>
    /// Convert fileData (array) into a <see cref="User"/> object.
    /// </summary>
    /// <param name="fileData">A string array containing a single row from a file that contains User details. </param>
    /// <returns>A <see cref="User"/> object with the details of the user who correlates to the supplied row. </returns>
    protected override User ConstructUserFromFileData(string[] fileData, IPATaskLogger logger)
    {
      // Always null, so every row is logged as having no parser and is skipped.
      return null;
    }
  }
}
