using BrareTra.RALNOTEC.Shared;
using System.Linq;
using BrareTra.RALNOTEC.Models;
using System;
using System.Collections.Generic;
using BrareTra.Common.DataLayer;
using BrareTra.RALNOTEC.Tasks;
using BrareTra.RALNOTEC.EntityFramework.Repositories;

namespace BrareTra.RALNOTEC.JobMerge
{
    public class JobMergeExportService : BaseJobMergeService, IJobMergeExportService
    {
        #region Ctor
        public JobMergeExportService()
        {
        }

        public JobMergeExportService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory)
          : base(unitOfWorkFactory, repositoryFactory)
        {
            RepositoryFactory = repositoryFactory ?? new DefaultRepositoryFactory();
        }
        #endregion Ctor

        #region Data Retrival
        public List<User> GetUsersForExport(DateTime exportFor)
        {
            using (var uow = CreateUnitOfWork())
            {
                var userRepo = this.CreateUserRepo(uow);
                var results = userRepo.GetActiveUsers();
                return results;
            }            
        }

        public List<Copier> GetCopiersForExport(DateTime exportFor)
        {
            using (var uow = CreateUnitOfWork())
            {
                var copierRepo = this.CreateCopierRepo(uow);
                var results = copierRepo.GetActiveCopiers();
                return results;
            }            
        }

        public List<Printer> GetPrintersForExport(DateTime exportFor)
        {
            using (var uow = CreateUnitOfWork())
            {
                var printerRepo = this.CreatePrinterRepo(uow);
                var results = printerRepo.GetActivePrinters();
                if (results != null)
                {
                    foreach (var printer in results)
                    {
                        this.HydrateDomainProperties(printer, printerRepo, uow);
                    }
                }
            
                // Virtual printers are removed only after every printer has been hydrated. A null
                // list from the repository stays null.
                results = results?.Where(o => !o.IsVirtualPrinter).ToList();
                return results ?? null;
            }            
        }

        public List<CustomFieldValue> GetFieldValuesForExport(DateTime exportFor)
        {
            using (var uow = CreateUnitOfWork())
            {
                var repo = this.CreateCustomFieldRepo(uow);
                var results = repo.GetCustomFieldValuesForExport();
                return results;
            }
        }

        public int GetTotalJobExportCount(DateTime exportFor)
        {
            using (var uow = CreateUnitOfWork())
            {
                var jobRepo = this.CreateJobRepo(uow);
                // The count uses the seeded-export query; exportFor is not used for either the
                // count or the job batches.
                var results = jobRepo.GetSeededJobCountForFileExport();
                return results;
            }            
        }

        /// <summary>
        /// Jobs are paged by id: pass the highest JobId from the previous batch as greaterThanId to
        /// get the next batchSize jobs.
        /// </summary>
        public List<Job> GetJobsForExport(DateTime exportFor, int greaterThanId, int batchSize)
        {
            using (var uow = CreateUnitOfWork())
            {
                var jobRepo = this.CreateJobRepo(uow);
                var results = jobRepo.GetSeededJobsForFileExport(greaterThanId, batchSize);

                if (results != null)
                {
                    foreach (var job in results)
                    {
                        // Custom values and page sets are loaded separately for each job, so every
                        // batch makes two more queries per job.
                        job.JobCustomValues = jobRepo.GetCustomJobValuesForJobId(job.JobId);
                        job.JobPageSets = jobRepo.GetJobPageSetsForJobId(job.JobId); ;
                    }
                }

                                
                return results;
            }            
        }
        #endregion Data Retrival

        #region Exporter Service Management
        public ValidateResult CreateExport(JobMergeExporter toCreate)
        {
            var result = new ValidateResult();
            // The task class is forced to ExportJobMerge before validation, so whatever the caller
            // set is overwritten.
            toCreate.Task.TaskClass = PATaskClass.ExportJobMerge;

            using (var uow = CreateUnitOfWork())
            {
                var repo = this.CreateJobMergeExporterRepo(uow);
                var validateResult = toCreate.Validate(repo);
                if (validateResult.IsSuccess == false)
                {
                    // Validation runs against the repository before anything is created. A failed
                    // validation is returned as it is and nothing is saved.
                    return validateResult;
                }
                
                repo.Create(toCreate);
                uow.Save();

                // ExportId can only be read after uow.Save, once the database has assigned it.
                result.Id = toCreate.ExportId;
                return result;
            }            
        }

        public ValidateResult UpdateExport(JobMergeExporter toUpdate)
        {
            using (var uow = CreateUnitOfWork())
            {
                var repo = this.CreateJobMergeExporterRepo(uow);

                // Only the listed fields are copied onto the stored record; other fields on
                // toUpdate are ignored.
                var existing = repo.Get(toUpdate.ExportId);
                var validateResult = toUpdate.Validate(repo);
                if (validateResult.IsSuccess == false)
                {
                    return validateResult;
                }
                
                existing.FilenameFormat = toUpdate.FilenameFormat;
                existing.ExportType = toUpdate.ExportType;
                existing.IncludedCompanyId = toUpdate.IncludedCompanyId;
                existing.OutputDestination = toUpdate.OutputDestination;
                existing.OutputSchedule = toUpdate.OutputSchedule;
                existing.IsSqlLike = toUpdate.IsSqlLike;
                existing.FileEncoding = toUpdate.FileEncoding;

                repo.Update(existing);
                uow.Save();

                var result = new ValidateResult();
                return result;
            }            
        }

        public ValidateResult UpdateLastExported(int exportId, DateTime lastExported)
        {
            using (var uow = CreateUnitOfWork())
            {
                var repo = this.CreateJobMergeExporterRepo(uow);

                var existing = repo.Get(exportId);
                // The check uses only the timestamp and does not involve the export being updated.
                var validateResult = repo.ValidateLastExportedUpdate(lastExported);
                if (validateResult.IsSuccess == false)
                {
                    return validateResult;
                }
                
                existing.LastRun = lastExported;

                repo.Update(existing);
                uow.Save();

                var result = new ValidateResult();
                return result;
            }            
        }

        public ValidateResult OverrideExportFieldMergeCode(int exportId, int fieldId, string mergeCode)
        {
            using (var uow = CreateUnitOfWork())
            {
                var repo = this.CreateJobMergeExporterRepo(uow);
                // The upsert is not followed by uow.Save here, so whether it is stored depends on
                // the repository.
                repo.UpsertExportOverrideField(exportId, fieldId, mergeCode);

                var result = new ValidateResult();
                return result;
            }            
        }

        public ValidateResult DeleteExport(int taskId)
        {
            using (var uow = CreateUnitOfWork())
            {
                var repo = this.CreateJobMergeExporterRepo(uow);
                repo.Delete(taskId);
                uow.Save();

                var result = new ValidateResult();
                return result;
            }
        }

        public List<PATaskWithStatus> GetExportersWithStatus()
        {
            using (var uow = CreateUnitOfWork())
            {
                var taskRepo = this.CreateJobMergeExporterRepo(uow);
                var statusRepo = this.CreateTaskStatusRepo(uow);

                var exporters = taskRepo.GetAllOfTaskClass(PATaskClass.ExportJobMerge);
                return this.AssignPATaskWithStatus(exporters, statusRepo);
            }            
        }

        public PATaskWithStatus GetExportWithStatus(int exportId)
        {
            using (var uow = CreateUnitOfWork())
            {
                var repo = this.CreateJobMergeExporterRepo(uow);
                var statusRepo = this.CreateTaskStatusRepo(uow);

                var task = repo.Get(exportId);
                return this.AssignPATaskWithStatus(task, statusRepo);
            }
        }


        public JobMergeExporter GetExport(int exportId)
        {
            using (var uow = CreateUnitOfWork())
            {
                var destinationRepo = this.CreateTaskOutputDestinationRepo(uow);
                var scheduleRepo = this.CreateTaskOutputScheduleRepo(uow);
                var repo = this.CreateJobMergeExporterRepo(uow);
                var result = repo.Get(exportId);

                // The destination and schedule are reloaded by id, so the stored export must
                // already have both set or this fails with a null reference.
                result.OutputDestination = destinationRepo.Get(result.OutputDestination.TaskOutputId);
                result.OutputSchedule = scheduleRepo.Get(result.OutputSchedule.TaskOutputId);

                return result;
            }            
        }

        public JobMergeExporter GetExportWithFieldMergeCodes(int exportId, out List<CustomFieldMergeCode> mergeCodes)
        {
            using (var uow = CreateUnitOfWork())
            {
                var mergeRepo = this.CreateCustomFieldMergeCodeRepo(uow);
                var destinationRepo = this.CreateTaskOutputDestinationRepo(uow);
                var scheduleRepo = this.CreateTaskOutputScheduleRepo(uow);
                var repo = this.CreateJobMergeExporterRepo(uow);
                var result = repo.Get(exportId);

                result.OutputDestination = destinationRepo.Get(result.OutputDestination.TaskOutputId);
                result.OutputSchedule = scheduleRepo.Get(result.OutputSchedule.TaskOutputId);

                mergeCodes = mergeRepo.GetCustomFieldMergeCodesForExport(exportId);
                return result;
            }
        }
        #endregion Exporter Service Management

        #region Custom Fields
        public List<CustomFieldMergeCode> GetExportFieldMergeCodes(JobMergeExporter exporter)
        {
            using (var uow = CreateUnitOfWork())
            {
                var repo = this.CreateCustomFieldMergeCodeRepo(uow);
                var results = repo.GetCustomFieldMergeCodesForExport(exporter.ExportId);

                var overrideFields = exporter.IncludeOverrideFieldMergeCodes();
                // With no override fields, only codes that match the field's own merge code are
                // kept. The comparison ignores case, so "ABC" matches "abc".
                if (!overrideFields.Any())
                {
                    results = results.Where(o => o.MergeCode.ToLower().Equals(o.CustomField.MergeCode.ToLower())).ToList();
                }

                return results;
            }           
        }

        /// <summary>
        /// Unlike GetExportFieldMergeCodes, this returns every stored code whether or not overrides
        /// are enabled.
        /// </summary>
        public List<CustomFieldMergeCode> GetExportFieldMergeCodesAll(JobMergeExporter exporter)
        {
            using (var uow = CreateUnitOfWork())
            {
                var repo = this.CreateCustomFieldMergeCodeRepo(uow);
                var results = repo.GetCustomFieldMergeCodesForExport(exporter.ExportId);

                return results;
            }            
        }
        #endregion Custom Fields
    }
}
