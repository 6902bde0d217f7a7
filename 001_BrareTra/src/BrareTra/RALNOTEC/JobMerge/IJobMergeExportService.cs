/*
 * Service behind job merge exports. It creates, updates, deletes and reads export settings, and it
 * manages the merge codes that label custom fields in the exported data. It also reads the data to
 * export for a given date. Field values, copiers, printers and users come back as whole lists,
 * while jobs have a count and a batched read.
 */
using System;
using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;

namespace BrareTra.RALNOTEC.JobMerge
{
    public interface IJobMergeExportService
    {
        List<CustomFieldMergeCode> GetDefaultFieldMergeCodes();

        ValidateResult CreateExport(JobMergeExporter toCreate);
        ValidateResult UpdateExport(JobMergeExporter toUpdate);
        /// <summary>
        /// The export's settings stored; throws when they are refused.
        /// </summary>
        void Attach(JobMergeExporter toUpdate);
        void UpdateDefaultCompanyInline(int companyId);
        ValidateResult UpdateLastExported(int exportId, DateTime lastExported);
        ValidateResult OverrideExportFieldMergeCode(int exportId, int fieldId, string mergeCode);
        ValidateResult DeleteExport(int taskId);
        JobMergeExporter GetExport(int exportId);
        PATaskWithStatus GetExportWithStatus(int exportId);
        List<PATaskWithStatus> GetExportersWithStatus();
        /// <summary>
        /// Returns the export and fills the out list with its field merge codes.
        /// </summary>
        JobMergeExporter GetExportWithFieldMergeCodes(int exportId, out List<CustomFieldMergeCode> mergeCodes);
        List<CustomFieldMergeCode> GetExportFieldMergeCodesAll(JobMergeExporter exporter);
        List<CustomFieldMergeCode> GetExportFieldMergeCodes(JobMergeExporter exporter);
        List<CustomFieldValue> GetFieldValuesForExport(DateTime exportFor);
        List<Copier> GetCopiersForExport(DateTime exportFor);
        List<Printer> GetPrintersForExport(DateTime exportFor);
        List<User> GetUsersForExport(DateTime exportFor);
        int GetTotalJobExportCount(DateTime exportFor);
        /// <summary>
        /// Batched read: greaterThanId and batchSize let a caller walk the jobs that
        /// GetTotalJobExportCount counts, one page at a time.
        /// </summary>
        List<Job> GetJobsForExport(DateTime exportFor, int greaterThanId, int batchSize);
    }
}
