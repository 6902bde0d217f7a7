#pragma warning disable 1591

namespace BrareTra.RALNOTEC.JobMerge
{
    using System;
    using System.Data;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Configuration;
    using BrareTra.RALNOTEC.Models;
    using BrareTra.RALNOTEC.DataLayer;
    using BrareTra.Common.DataLayer;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System.Runtime.Caching;
    using System.Transactions;
    using BrareTra.RALNOTEC.Tasks;

    /// <summary>
    /// Imports one merge file's records (users, copiers, printers, custom field values, jobs) by
    /// mapping each record's company, department, user, copier and NCR references to ids that exist
    /// in the database before it is stored.
    /// </summary>
    public class JobMergeImportService : BaseJobMergeService, IJobMergeImportService
    {
        /// <summary>
        /// Id maps held per service instance. ResetCache replaces all four with empty maps, so they
        /// should be reset between imports.
        /// </summary>
        private Dictionary<int, int> MissingCompanyIds;

        private Dictionary<int, int> MissingBudgetIds;

        private Dictionary<int, int> MissingUserIds;

        private Dictionary<int, int> MissingPrinterIds;

        private ICustomFieldService _fieldService;

        private IUserService _userService;

        private ICopierService _copierService;

        private IPrinterService _printerService;

        /// <summary>
        /// Builds its own concrete services. Use the other constructor to supply the units of work,
        /// repositories and services yourself.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public JobMergeImportService()
            : base()
        {
            this.MissingCompanyIds = new Dictionary<int, int>();
            this.MissingBudgetIds = new Dictionary<int, int>();
            this.MissingUserIds = new Dictionary<int, int>();
            this.MissingPrinterIds = new Dictionary<int, int>();
            this._fieldService = new CustomFieldService();
            this._userService = new UserService();
            this._copierService = new CopierService();
            this._printerService = new PrinterService();
        }

        /// <summary>
        /// Initialize the object and dependencies.
        /// </summary>
        /// <param name="unitOfWorkFactory">Creates units of work</param>
        /// <param name="repositoryFactory">Creates repositories</param>
        /// <param name="fieldService">Resolves fields and custom fields</param>
        /// <param name="userService">Stores imported users</param>
        /// <param name="copierService">Stores imported copiers</param>
        /// <param name="printerService">Looks up and stores imported printers</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public JobMergeImportService(
            IUnitOfWorkFactory unitOfWorkFactory
            , IRepositoryFactory repositoryFactory
            , ICustomFieldService fieldService
            , IUserService userService
            , ICopierService copierService
            , IPrinterService printerService)
            : base(unitOfWorkFactory, repositoryFactory)
        {
            this.MissingCompanyIds = new Dictionary<int, int>();
            this.MissingBudgetIds = new Dictionary<int, int>();
            this.MissingUserIds = new Dictionary<int, int>();
            this.MissingPrinterIds = new Dictionary<int, int>();
            this._fieldService = fieldService;
            this._userService = userService;
            this._copierService = copierService;
            this._printerService = printerService;
        }

        /// <summary>
        /// Return a list of companies for user to select from.
        /// </summary>
        /// <remarks>
        /// Although rare, it's possible for companies to cease to exist after the 
        /// user loaded this list and tries to import but the odds are low enough 
        /// to live with it.
        /// </remarks>
        /// <returns>Collection of all companies names and ids.</returns>
        /// <exception cref="PAException">Any issues retrieving the list.</exception>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<Models.Company> GetImportCompanies()
        {
            // Any failure is logged and then rethrown unchanged, so callers still see the original
            // exception.
            try
            {
                using (var unit = base.NewUnitOfWork())
                {
                    // Selects an anonymous Id and Name pair first so only those two columns are
                    // loaded. The Company objects are built in memory after ToList, because LINQ
                    // to Entities cannot construct a mapped entity type inside a query.
                    return unit.DataContext.Companies.Query()
                        .Select(x => new { x.Id, x.Name })
                        .ToList()
                        .Select(x => new Models.Company { Id = x.Id, Name = x.Name })
                        .ToList();
                }
            }
            catch (Exception ex)
            {
                LogException(Log, null, ex);
                throw;
            }
        }

        /// <summary>
        /// Add the new job import to the database.
        /// </summary>
        /// <param name="toCreate">Job import data to create.</param>
        /// <param name="newCompanyName">Optional new company name. If specified, used instead of importer's company name.</param>
        /// <param name="newCompanyMergeCode">Optional new company merge code. If specified, used instead of importer's company merge code.</param>
        /// <returns>ValidateResult</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ValidateResult CreateImport(JobMergeImporter toCreate, string newCompanyName = "", string newCompanyMergeCode = "")
        {
            try
            {
                using (var unit = base.NewUnitOfWork())
                {
                    // First lookup the company this import is for.
                    Models.Company company = null;
                    // An empty merge code means the importer's own CompanyId is used. A new
                    // company name supplied without a merge code is ignored.
                    if (string.IsNullOrEmpty(newCompanyMergeCode))
                    {
                        // User didn't enter a new code, just use the selected company.
                        company = unit.DataContext.Companies.Find(x => x.Id == toCreate.CompanyId);
                    }
                    else
                    {
                        // First try to find a company with existing merge code
                        var lookupResult = this.TryLookupImportCompanyByMergeCode(newCompanyMergeCode, newCompanyName, out company);
                        // A failed lookup is returned as is, so no company or importer row is
                        // written.
                        if (lookupResult.Status != ePAValidationStatus.PageOk)
                        {
                            return lookupResult;
                        }
                        // No company uses the merge code yet, create a new company.
                        if (company == null)
                        {
                            // The new company starts active with a cost of 0. Save is called here
                            // so the database assigns company.Id before it is copied onto the
                            // importer.
                            company = new Models.Company { Cost = 0, Active = true, Name = newCompanyName, MergeCode = newCompanyMergeCode };
                            unit.DataContext.Companies.Insert(company);
                            unit.Save();
                        }
                    }
                    // Only reached with null when the selected CompanyId matches no company.
                    if (company == null)
                    {
                        return new ValidateResult(ePAValidationStatus.ExecutionFailure);
                    }

                    // The importer always takes the resolved company id, replacing whatever id the
                    // caller set.
                    toCreate.CompanyId = company.Id;
                    toCreate.DateCreated = DateTime.Now;
                    toCreate.StatusMessage = "Initialized import using a file.";
                    unit.DataContext.JobMergeImporters.Insert(toCreate);
                    unit.Save();
                    // The result carries the new importer id, which is assigned by the Save above.
                    return new ValidateResult(true, toCreate.Id);
                }
            }
            catch (Exception ex)
            {
                LogException(Log, null, ex);
                throw;
            }
        }

        /// <summary>
        /// Update the specified (existing) import with the provided settings.
        /// </summary>
        /// <param name="toUpdate">The import data containing updated information.</param>
        /// <returns>ValidateResult</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ValidateResult UpdateImport(JobMergeImporter toUpdate)
        {
            try
            {
                using (var unit = base.NewUnitOfWork())
                {
                    var existing = unit.DataContext.JobMergeImporters.Find(x => x.Id == toUpdate.Id);
                    if (existing == null)
                    {
                        return new ValidateResult(false, "Found no existing import with the specified ID.");
                    }
                    // Only Status, Imported and StatusMessage are copied. Every other field on
                    // toUpdate is ignored.
                    existing.Status = toUpdate.Status;
                    existing.Imported = toUpdate.Imported;
                    existing.StatusMessage = toUpdate.StatusMessage;
                    unit.DataContext.JobMergeImporters.Update(existing);
                    unit.Save();
                    return new ValidateResult(true, existing.Id); 
                }
            }
            catch (Exception ex)
            {
                LogException(Log, null, ex);
                throw;
            }
        }

        /// <summary>
        /// Override or replace a merge code for a specified custom field and import.
        /// </summary>
        /// <remarks>
        /// Creates a new field merge code if one didn't already exist.
        /// </remarks>
        /// <param name="importId">Import ID</param>
        /// <param name="fieldId">Field ID</param>
        /// <param name="mergeCode">Merge code to override</param>
        /// <returns>ValidateResult</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ValidateResult OverrideImportFieldMergeCode(int importId, int fieldId, string mergeCode)
        {
            try
            {
                using (var unit = base.NewUnitOfWork())
                {
                    // Keeps at most one merge code row per import and field pair: an existing row
                    // is updated, otherwise a new one is inserted.
                    var lookup = unit.DataContext.CustomFieldMergeCodes.Find(x => x.JobMergeImporterId == importId && x.CustomFieldId == fieldId);
                    if (lookup != null)
                    {
                        lookup.PreferredMergeCode = mergeCode;
                        unit.DataContext.CustomFieldMergeCodes.Update(lookup);
                    }
                    else
                    {
                        lookup = new CustomFieldMergeCode { JobMergeImporterId = importId, CustomFieldId = fieldId, PreferredMergeCode = mergeCode };
                        unit.DataContext.CustomFieldMergeCodes.Insert(lookup); 
                    }
                    unit.Save();
                    // After Save, lookup.Id holds the generated id for an inserted row.
                    return new ValidateResult(true, lookup.Id);
                }
            }
            catch (Exception ex)
            {
                LogException(Log, null, ex);
                throw;
            }
        }

        /// <summary>
        /// Retrieve an existing job merge importer.
        /// </summary>
        /// <param name="importId">id of existing job merge importer</param>
        /// <returns>found job merge importer or null</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public JobMergeImporter GetImport(int importId)
        {
            try
            {
                using (var unit = base.NewUnitOfWork())
                {
                    var found = unit.DataContext.JobMergeImporters.Find(x => x.Id == importId);
                    // CompanyName is filled in only for display. It stays unset when the company
                    // has since been deleted.
                    if (found != null && found.CompanyId != null)
                    {
                        var company = unit.DataContext.Companies.Find(x => x.Id == found.CompanyId);
                        if (company != null)
                        {
                            found.CompanyName = company.Name;
                        }
                    }
                    return found; 
                }
            }
            catch (Exception ex)
            {
                LogException(Log, null, ex);
                throw;
            }
        }

        /// <summary>
        /// lookup using specified importId, but include client side task status.
        /// </summary>
        /// <param name="importId">id of existing job merge importer</param>
        /// <returns>found importer, or null</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PATaskWithStatus GetImportWithStatus(int importId)
        {
            // lookup importer
            var found = this.GetImport(importId);
            // A missing importer gives null rather than a task that wraps null.
            if (found == null)
            {
                return null;
            }

            return new PATaskWithStatus(found);
        }

        /// <summary>
        /// lookup last 25 importers, with success and error counts.
        /// </summary>
        /// <returns>job merge importers with status</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<PATaskWithStatus> GetImportersWithStatus()
        {
            try
            {
                using (var unit = base.NewUnitOfWork())
                {
                    // Returns the 25 highest ids, which are the most recently created importers,
                    // newest first.
                    var list = unit.DataContext.JobMergeImporters.Query().OrderByDescending(x => x.Id).Take(25).ToList();
                    return list.Select(x => new PATaskWithStatus(x)).ToList(); 
                }
            }
            catch (Exception ex)
            {
                LogException(Log, null, ex);
                throw;
            }
        }

        /// <summary>
        /// Get the importer, with any existing field merge codes.
        /// </summary>
        /// <param name="importId">Import ID</param>
        /// <param name="mergeCodes">Out collection of existing field merge codes.</param>
        /// <returns>found import, null on no match</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public JobMergeImporter GetImportWithFieldMergeCodes(int importId, out List<CustomFieldMergeCode> mergeCodes)
        {
            // Stays null when the importer is not found, and is an empty list when it has no
            // codes.
            mergeCodes = null;
            try
            {
                using (var unit = base.NewUnitOfWork())
                {
                    // Get the importer.
                    var importer = unit.DataContext.JobMergeImporters.Find(x => x.Id == importId);
                    if (importer == null)
                    {
                        return null;
                    }

                    // Merge codes for Options-type fields are left out, matching
                    // GetImportFieldMergeCodes.
                    mergeCodes = (from t1 in unit.DataContext.CustomFieldMergeCodes.Query()
                                  join t2 in unit.DataContext.CustomFields.Query() on t1.CustomFieldId equals t2.Id
                                  where t1.JobMergeImporterId == importer.Id && t2.FieldType != (int)FieldType.Options
                                  select t1).ToList();
                    return importer; 
                }
            }
            catch (Exception ex)
            {
                LogException(Log, null, ex);
                throw;
            }
        }

        /// <summary>
        /// Custom field merge code records already stored in database for provided import.
        /// </summary>
        /// <param name="importer">Parent importer of job merge code</param>
        /// <returns>Found list of custom field merge codes</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<CustomFieldMergeCode> GetImportFieldMergeCodes(JobMergeImporter importer)
        {
            try
            {
                using (var unit = base.NewUnitOfWork())
                {
                    var results = from t1 in unit.DataContext.CustomFieldMergeCodes.Query()
                                  join t2 in unit.DataContext.CustomFields.Query() on t1.CustomFieldId equals t2.Id
                                  where t1.JobMergeImporterId == importer.Id && t2.FieldType != (int)FieldType.Options
                                   select t1;
                    return results.ToList(); 
                }
            }
            catch (Exception ex)
            {
                LogException(Log, null, ex);
                throw;
            }
        }

        /// <summary>
        /// Import the provided custom field value.
        /// </summary>
        /// <param name="importValue">Unsaved custom field value to import.</param>
        /// <param name="fieldMergeCode">Existing field merge code for the custom field.</param>
        /// <param name="overwriteExisting">True to overwrite an existing value, false to ignore import if an existing field with non default value exists.</param>
        /// <returns>ValidateResult</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ValidateResult ImportFieldValue(Models.CustomFieldValue importValue, CustomFieldMergeCode fieldMergeCode, bool overwriteExisting)
        {
            try
            {
                // First ensure a mergecode field record exists.
                fieldMergeCode = this._fieldService.UpsertCustomFieldMergeCode(fieldMergeCode);
                importValue.CustomFieldMergeCodeId = fieldMergeCode.Id;

                // Next check for existing value
                var previous = this._fieldService.LookupCustomFieldValue(importValue.CustomFieldId, importValue.ForEntityId);
                var ret = new ValidateResult(false);
                if (previous == null)
                {
                    ret = this._fieldService.CreateCustomFieldValue(importValue);
                }
                else if (overwriteExisting)
                {
                    // The stored row's id is reused so the update replaces it instead of adding a
                    // second value.
                    importValue.Id = previous.Id;
                    ret = this._fieldService.UpdateCustomFieldValue(importValue);
                }
                else
                {
                    // When overwrite is off and a value already exists, nothing is written but the
                    // result still reports success.
                    ret = new ValidateResult(true);
                }

                return ret; 
            }
            catch (Exception ex)
            {
                LogException(Log, null, ex);
                throw;
            }
        }

        /// <summary>
        /// Import the provided user.
        /// </summary>
        /// <param name="importUser">Unsaved user to import.</param>
        /// <returns>ValidateResult</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ValidateResult ImportUser(Models.User importUser)
        {
            try
            {
                using (var unit = base.NewUnitOfWork())
                {
                    // Lookup existing company and budget. Entirely possible they don't exist yet, so use the provided names as fall back values.
                    var ret = this.CompanyLookup(unit, importUser.CompanyId, importUser.CompanyName);
                    if (ret.Status != ePAValidationStatus.PageOk)
                    {
                        Log.Trace(ret.ToString());
                        return ret;
                    }
                    importUser.CompanyId = (int)ret.Data;

                    // Now the department / parent
                    ret = this.ParentBudgetLookup(unit, importUser.ParentId, importUser.ParentName);
                    if (ret.Status != ePAValidationStatus.PageOk)
                    {
                        Log.Trace(ret.ToString());
                        return ret;
                    }
                    // The unit of work is disposed before UpsertUser, which writes through its own
                    // service.
                    importUser.ParentId = (int)ret.Data;
                }

                // Parent & company have been mapped to definite ids, action the user import
                return this._userService.UpsertUser(importUser);
            }
            catch (Exception ex)
            {
                // The username is logged to identify which record failed.
                LogException(Log, importUser.Username, ex);
                throw;
            }
        }

        /// <summary>
        /// Import the provided copier.
        /// </summary>
        /// <param name="importCopier">Unsaved copier to import.</param>
        /// <returns>ValidateResult</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ValidateResult ImportCopier(Models.Copier importCopier)
        {
            try
            {
                using (var unit = base.NewUnitOfWork())
                {
                    // Lookup existing copier's company
                    var ret = this.CompanyLookup(unit, importCopier.CompanyId, importCopier.CompanyName);
                    if (ret.Status != ePAValidationStatus.PageOk)
                    {
                        Log.Trace(ret.ToString());
                        return ret;
                    }
                    importCopier.CompanyId = (int)ret.Data;

                    // Lookup copier department
                    ret = this.ParentBudgetLookup(unit, importCopier.ParentId, importCopier.ParentName);
                    if (ret.Status != ePAValidationStatus.PageOk)
                    {
                        Log.Trace(ret.ToString());
                        return ret;
                    }
                    importCopier.ParentId = (int)ret.Data;

                    // Lookup copier NCR
                    ret = this.NcrLookup(unit, importCopier.NcrId, importCopier.NcrName);
                    if (ret.Status != ePAValidationStatus.PageOk)
                    {
                        Log.Trace(ret.ToString());
                        return ret;
                    }
                    importCopier.NcrId = (int)ret.Data;

                    // Lookup mono NCR
                    ret = this.NcrLookup(unit, importCopier.BNcrId, importCopier.BNcrName);
                    if (ret.Status != ePAValidationStatus.PageOk)
                    {
                        Log.Trace(ret.ToString());
                        return ret;
                    }
                    importCopier.BNcrId = (int)ret.Data;
                }

                // Company, department and both NCR ids have been mapped to definite ids, action the copier import
                return this._copierService.UpsertCopier(importCopier);
            }
            catch (Exception ex)
            {
                LogException(Log, importCopier.Name, ex);
                throw;
            }
        }

        /// <summary>
        /// Check if toImport already has an id, try to locate printer by id if it does.
        /// If not found by id, lookup by name and copier.
        /// If toImport still has no id, create printer.
        /// </summary>
        /// <remarks>
        /// Maps printer by name or creates printer for printers with no id.
        /// 
        /// Steps as follows:
        /// 1) Map the printer's copier id by reference name. If the printer exists but not the copier the import fails.
        /// </remarks>
        /// <param name="toImport">Unsaved printer to import.</param>
        /// <returns>ValidateResult</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ValidateResult ImportPrinter(BrareTra.RALNOTEC.Models.Printer toImport)
        {
            try
            {
                // id may have been set externally, try to locate first, before changing copier id which is required to locate.
                var foundById = this._printerService.LookupPrinterById(toImport.Id);
                if (foundById != null)
                {
                    Log.Trace("Printer already exists with id " + toImport.Id);
                    return new ValidateResult(true, foundById.Id);
                }

                // Lookup copier first, the printer name alone is not globally unique.
                using (var unit = base.NewUnitOfWork())
                {
                    // lookup copier for printer
                    var ret = this.CopierLookup(unit, toImport.CopierId, toImport.CopierName);
                    // A printer whose copier cannot be resolved is not imported.
                    if (ret.Status != ePAValidationStatus.PageOk)
                    {
                        Log.Trace(ret.ToString());
                        return ret;
                    }
                    toImport.CopierId = (int)ret.Data;

                    // Lookup printer by short name once the copier id is known
                    var found = this._printerService.LookupPrinterByShortNameAndCopier(toImport.ShortName, toImport.CopierId);
                    if (found != null)
                    {
                        // Use the existing printer's id so it gets updated
                        toImport.Id = found.Id;
                        // Reusing the found id turns the upsert into an update of that printer.
                        return this._printerService.UpsertPrinter(toImport);
                    }
                }

                // Neither id nor short-name (and copier) lookup have yielded results
                return this._printerService.UpsertPrinter(toImport);
            }
            catch (Exception ex)
            {
                // Guards against a null printer so that the logging itself does not throw.
                LogException(Log, toImport == null ? "(no printer)" : toImport.Name, ex);
                throw;
            }
        }

        /// <summary>
        /// Import the provided job.
        /// </summary>
        /// <param name="toImport">Unsaved job to import.</param>
        /// <param name="duplicateOption">What to do when a duplicate job record is found.</param>
        /// <returns>ValidateResult</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ValidateResult ImportJob(Models.Job toImport, PAJobMergeImportDuplicateOption duplicateOption)
        {
            try
            {
                using (var unit = base.NewUnitOfWork())
                {
                    // verify given ids for user, company, department, and copier
                    var exists = this.CompanyLookup(unit, toImport.CompanyId, toImport.CompanyName);
                    if (exists.Status != ePAValidationStatus.PageOk)
                    {
                        Log.Trace(exists.ToString());
                        return exists;
                    }
                    toImport.CompanyId = (int)exists.Data;
                    exists = this.UserLookup(unit, toImport.UserId, toImport.UserName);
                    if (exists.Status != ePAValidationStatus.PageOk)
                    {
                        Log.Trace(exists.ToString());
                        return exists;
                    }
                    toImport.UserId = (int)exists.Data;
                    exists = this.BudgetLookup(unit, toImport.BudgetId, toImport.BudgetName);
                    if (exists.Status != ePAValidationStatus.PageOk)
                    {
                        Log.Trace(exists.ToString());
                        return exists;
                    }
                    toImport.BudgetId = (int)exists.Data;
                    exists = this.CopierLookup(unit, toImport.CopierId, toImport.CopierName);
                    if (exists.Status != ePAValidationStatus.PageOk)
                    {
                        Log.Trace(exists.ToString());
                        return exists;
                    }
                    toImport.CopierId = (int)exists.Data;
                }

                // Check we don't already have a job before importing new job.
                var jobExists = this.TryLookupJobWithSameImportId(toImport);
                // Only ExecutionFailure stops the import here. A success with null Data means no
                // duplicate was found.
                if (jobExists.Status == ePAValidationStatus.ExecutionFailure)
                {
                    Log.Trace(jobExists.ToString());
                    return jobExists; // Error retrieving job, return immediately.
                }
                if (jobExists.Data != null)
                {
                    // Job already exists, abort or overwrite
                    if (duplicateOption == PAJobMergeImportDuplicateOption.AbortCurrent)
                    {
                        return new ValidateResult(false, "A job with the same import id already exists.", "ImportId");
                    }
                    using (var unit = base.NewUnitOfWork())
                    {
                        var jobId = (int)jobExists.Data;
                        // For a replace, the existing job's Copies row and PrintQueueImports row
                        // are each removed if present. The Jobs row itself is left in place, and
                        // the new job is inserted as a separate row.
                        var existing = unit.DataContext.Copies.Find(x => x.JobId == jobId);
                        if (existing != null)
                        {
                            unit.DataContext.Copies.Delete(existing); 
                        }
                        var existingImports = unit.DataContext.PrintQueueImports.Find(x => x.JobId == jobId);
                        if (existingImports != null)
                        {
                            unit.DataContext.PrintQueueImports.Delete(existingImports); 
                        }
                        unit.Save();
                    }
                }

                using (var unit = base.NewUnitOfWork())
                {
                    // Every inserted job is stamped active with the import time, whatever the file
                    // held.
                    toImport.DateCreated = DateTime.Now;
                    toImport.Active = true;
                    unit.DataContext.Jobs.Insert(toImport);
                    unit.Save();
                    return new ValidateResult(true, toImport.Id);
                }
            }
            catch (Exception ex)
            {
                LogException(Log, toImport.UserName, ex);
                throw;
            }
        }

        /// <summary>
        /// Clear internal cache of previously loaded id mappings.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ResetCache()
        {
            // New dictionaries are assigned instead of calling Clear, so any reference to the old
            // maps keeps its contents.
            this.MissingCompanyIds = new Dictionary<int, int>();
            this.MissingBudgetIds = new Dictionary<int, int>();
            this.MissingUserIds = new Dictionary<int, int>();
            this.MissingPrinterIds = new Dictionary<int, int>();
        }

        /// <summary>
        /// Lookup the import company by the provided merge code, falling back to the company name.
        /// </summary>
        /// <param name="mergeCode">Merge code of the import company record.</param>
        /// <param name="name">Name of the import company record.</param>
        /// <param name="found">Outputs found record</param>
        /// <returns>ValidateResult</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private ValidateResult TryLookupImportCompanyByMergeCode(string mergeCode, string name, out Models.Company found)
        {
            found = null;
            try
            {
                // Lookup by merge first.
                using (var unit = base.NewUnitOfWork())
                {
                    // The merge code is matched first. The name is only tried when nothing matches
                    // and a name is given. If several companies share the value, Find decides
                    // which one is returned.
                    found = unit.DataContext.Companies.Find(x => x.MergeCode == mergeCode);
                    if (found == null && !string.IsNullOrEmpty(name))
                    {
                        found = unit.DataContext.Companies.Find(x => x.Name == name);
                    }
                }
                // Success is returned even when nothing is found. Callers treat a null company as
                // "create one".
                return new ValidateResult(true, found); 
            }
            catch (Exception ex)
            {
                LogException(Log, null, ex);
                throw;
            }
        }

        /// <summary>
        /// Check if job can be imported based on duplicate records by ICDId.
        /// </summary>
        /// <param name="import">Job to check for existing records of.</param>
        /// <returns>ValidateResult</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private ValidateResult TryLookupJobWithSameImportId(Models.Job import)
        {
            try
            {
                using (var unit = base.NewUnitOfWork())
                {
                    // Duplicates are found through Copies rows that include their
                    // PrintQueueImport, so a job without a Copies row is not detected here.
                    var query = unit.DataContext.Copies.Query(new Dictionary<string, bool> { { "PrintQueueImport", true } });
                    // ICDIds are compared as strings so that the server-prefixed form can be
                    // matched in the same list.
                    var jobIds = new List<string> { import.ICDId.ToString() };
                    // When JobMergeMatchServerPrefixedIds is on, an id such as 42 also matches
                    // "<this machine's name>-42". Only the name of the machine running the import
                    // is tried.
                    if (BrareTra.RALNOTEC.Configuration.AppSettings.AsBool("JobMergeMatchServerPrefixedIds", false))
                    {
                        // Try to find jobs that would have the same identifier, but this was prepended with the server id.
                        jobIds.Add(Environment.MachineName + "-" + import.ICDId);
                    }
                    var foundExisting = query.FirstOrDefault(x => jobIds.Contains(x.Job.ICDId.ToString()));
                    if (foundExisting != null)
                    {
                        // Data is the existing JobId, which ImportJob uses to remove the old copy
                        // and print queue rows.
                        return new ValidateResult(true, foundExisting.JobId);
                    }
                }

                // Outcome is we didn't find any job with matched ICD Id
                return new ValidateResult(true);
            }
            catch (Exception ex)
            {
                LogException(Log, null, ex);
                throw;
            }
        }
    }
}

#pragma warning restore 1591
