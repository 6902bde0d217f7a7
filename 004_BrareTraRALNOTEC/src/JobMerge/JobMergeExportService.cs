/*
 * Implements IJobMergeExportService on top of BaseJobMergeService, covering date-based lookups of
 * users, copiers, printers, field values and jobs, exporter create, update and delete, status
 * queries and merge-code queries. Every method returns null, except GetTotalJobExportCount, which
 * returns 0, and no method reads its arguments. No state is held between calls, so the methods can
 * be called in any order.
 */
using System;
using System.Collections.Generic;
using BrareTra.Common;
using BrareTra.Common.Attributes;
using BrareTra.Common.DataLayer;
using BrareTra.BusinessService;
using BrareTra.NLogUtilities;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;

namespace BrareTra.RALNOTEC.JobMerge {
    /// <summary>
    /// Derives from BaseJobMergeService and satisfies IJobMergeExportService, and declares no
    /// fields of its own.
    /// </summary>
    public class JobMergeExportService : BaseJobMergeService, IJobMergeExportService {
        public JobMergeExportService() {
        }

        /// <summary>
        /// Accepts a unit-of-work factory and a repository factory but stores neither, so an
        /// instance built this way behaves the same as one from the parameterless constructor.
        /// </summary>
        public JobMergeExportService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory) {
        }

        /// <summary>
        /// <see cref="IJobMergeExportService.GetUsersForExport"/>
        /// </summary>
        public List<User> GetUsersForExport(DateTime exportFor) {
            // Returns null rather than an empty list for any exportFor, so a caller that iterates
            // the result without a null check throws NullReferenceException.
            return null;
        }

        /// <summary>
        /// <see cref="IJobMergeExportService.GetCopiersForExport"/>
        /// </summary>
        public List<Copier> GetCopiersForExport(DateTime exportFor) {
            return null;
        }

        /// <summary>
        /// <see cref="IJobMergeExportService.GetPrintersForExport"/>
        /// </summary>
        public List<Printer> GetPrintersForExport(DateTime exportFor) {
            return null;
        }

        /// <summary>
        /// <see cref="IJobMergeExportService.GetFieldValuesForExport"/>
        /// </summary>
        public List<CustomFieldValue> GetFieldValuesForExport(DateTime exportFor) {
            return null;
        }

        /// <summary>
        /// <see cref="IJobMergeExportService.GetTotalJobExportCount"/>
        /// </summary>
        public int GetTotalJobExportCount(DateTime exportFor) {
            // Returns 0 for any exportFor, which matches GetJobsForExport yielding no jobs.
            return 0;
        }

        /// <summary>
        /// <see cref="IJobMergeExportService.GetJobsForExport"/>
        /// </summary>
        public List<Job> GetJobsForExport(DateTime exportFor, int greaterThanId, int batchSize) {
            // greaterThanId and batchSize are not read, so no page of jobs is produced for any
            // cursor value or batch size, including zero or negative sizes.
            return null;
        }

        /// <summary>
        /// <see cref="IJobMergeExportService.CreateExport"/>
        /// </summary>
        public ValidateResult CreateExport(JobMergeExporter toCreate) {
            // Returns null instead of a ValidateResult, so callers that read the validation
            // outcome must handle null, and toCreate is not saved.
            return null;
        }

        /// <summary>
        /// <see cref="IJobMergeExportService.UpdateExport"/>
        /// </summary>
        public ValidateResult UpdateExport(JobMergeExporter toUpdate) {
            return null;
        }

        /// <summary>
        /// <see cref="IJobMergeExportService.UpdateLastExported"/>
        /// </summary>
        public ValidateResult UpdateLastExported(int exportId, DateTime lastExported) {
            return null;
        }

        /// <summary>
        /// <see cref="IJobMergeExportService.OverrideExportFieldMergeCode"/>
        /// </summary>
        public ValidateResult OverrideExportFieldMergeCode(int exportId, int fieldId, string mergeCode) {
            return null;
        }

        /// <summary>
        /// <see cref="IJobMergeExportService.DeleteExport"/>
        /// </summary>
        public ValidateResult DeleteExport(int taskId) {
            // Takes a taskId where the sibling methods take an exportId, and the value is not used
            // here.
            return null;
        }

        /// <summary>
        /// <see cref="IJobMergeExportService.GetExportersWithStatus"/>
        /// </summary>
        public List<PATaskWithStatus> GetExportersWithStatus() {
            return null;
        }

        /// <summary>
        /// <see cref="IJobMergeExportService.GetExportWithStatus"/>
        /// </summary>
        public PATaskWithStatus GetExportWithStatus(int exportId) {
            return null;
        }

        /// <summary>
        /// <see cref="IJobMergeExportService.GetExport"/>
        /// </summary>
        public JobMergeExporter GetExport(int exportId) {
            return null;
        }

        /// <summary>
        /// <see cref="IJobMergeExportService.GetExportWithFieldMergeCodes"/>
        /// </summary>
        public JobMergeExporter GetExportWithFieldMergeCodes(int exportId, out List<CustomFieldMergeCode> mergeCodes) {
            // C# requires every out parameter to be assigned before the method returns, so
            // mergeCodes is set to null alongside the null return value.
            mergeCodes = null;
            return null;
        }

        /// <summary>
        /// <see cref="IJobMergeExportService.GetExportFieldMergeCodes"/>
        /// </summary>
        public List<CustomFieldMergeCode> GetExportFieldMergeCodes(JobMergeExporter exporter) {
            return null;
        }

        /// <summary>
        /// <see cref="IJobMergeExportService.GetExportFieldMergeCodesAll"/>
        /// </summary>
        public List<CustomFieldMergeCode> GetExportFieldMergeCodesAll(JobMergeExporter exporter) {
            // Returns null like GetExportFieldMergeCodes, and exporter is not inspected, so a null
            // exporter raises no error here.
            return null;
        }
    }
}
