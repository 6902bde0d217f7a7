/*
 * Service for job exporters: it creates, reads, updates and deletes them by id, finds the single
 * accounting export, and starts or stops their runs as tasks, with status lookups.
 */
using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;

namespace BrareTra.RALNOTEC.JobExport
{
    public interface IJobExportService
    {
        ValidateResult Create(BaseJobExporter toCreate);

        ValidateResult Delete(int id);
        BaseJobExporter Get(int id);
        BaseJobExporter GetAccountingExport();
        PATaskWithStatus GetAccountingExportWithStatus();
        PATaskWithStatus GetExportWithStatus(int id);
        List<PATaskWithStatus> ListWithStatus();
        ValidateResult Update(BaseJobExporter toUpdate);
        bool AccountingExportExists();
        PATaskStatus GetTaskStatusOfExport(int exportId);
        PATaskWithStatus StartTask(int exportId);
        /// <summary>
        /// Takes a task status id, not the export id that StartTask takes.
        /// </summary>
        ValidateResult StopTask(int taskStatusId);
    }
}
