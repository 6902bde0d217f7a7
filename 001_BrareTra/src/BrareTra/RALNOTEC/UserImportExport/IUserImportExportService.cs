/*
 * Declares the operations for user importers, user exporters and a directory cleanup task. Create,
 * update and delete calls return a ValidateResult, and get and list calls return the stored object
 * or pair each task with its status. The cleanup run writes to the IPATaskLogger it is given and
 * returns a PATaskResult.
 */
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;
using System.Collections.Generic;

namespace BrareTra.RALNOTEC.UserImportExport
{
    public interface IUserImportExportService
    {
        ValidateResult CreateImporter(UserImporter toCreate);
        ValidateResult UpdateImporter(UserImporter toUpdate);
        ValidateResult UpdateRunningImporter(UserImporter toUpdate);
        /// <summary>
        /// A single delete, keyed by id, is declared for both importers and exporters.
        /// </summary>
        ValidateResult DeleteImporterExporter(int id);
        UserImporter GetImporter(int id);
        PATaskWithStatus GetImporterWithStatus(int id);
        List<PATaskWithStatus> ListImporterWithStatus();
        ValidateResult CreateExporter(BaseUserExporter toCreate);
        ValidateResult UpdateExporter(BaseUserExporter toUpdate);
        List<PATaskWithStatus> ListExporterWithStatus();
        BaseUserExporter GetExporter(int id);
        PATaskWithStatus GetExporterWithStatus(int id);
        ValidateResult CreateActiveDirectoryCleanupTask();
        ValidateResult DeleteActiveDirectoryCleanupTask();
        ActiveDirectoryCleanupTask GetActiveDirectoryCleanUpTask();
        PATaskSchedule GetActiveDirectoryCleanupTaskSchedule();
        PATaskStatus GetLastActiveDirectoryCleanupTaskStatus();
        PATaskResult CleanupActiveDirectoryUsers(IPATaskLogger logger);
        ValidateResult UpdateActiveDirectoryCleanupSchedule(PATaskSchedule toUpdate);
    }
}
