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
    using System.Windows.Forms;
    using BrareTra.RALNOTEC.Tasks;

    /// <summary>
    /// Imports one merge file's records (users, copiers, printers, custom field values, jobs) by
    /// mapping each record's company and user references to ids that exist in the database before
    /// it is stored.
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
                        .Select(x => new { x.CompanyId, x.Name })
                        .ToList()
                        .Select(x => new Models.Company { CompanyId = x.CompanyId, Name = x.Name })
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
                        company = unit.DataContext.Companies.FirstOrDefault(x => x.CompanyId == toCreate.ImportAsCompany);
                    }
                    else
                    {
                        // First try to find a company with existing merge code
                        var lookupResult = this.TryLookupImportCompanyByMergeCode(newCompanyMergeCode, newCompanyName, out company);
                        // A failed lookup is returned as is, so no company or importer row is
                        // written.
                        if (!lookupResult.Success)
                        {
                            return lookupResult;
                        }
                        // No company uses the merge code yet, create a new company.
                        if (company == null)
                        {
                            // Save is called here so the database assigns company.CompanyId before
                            // it is copied onto the importer.
                            company = new Models.Company { Name = newCompanyName, MergeCode = newCompanyMergeCode };
                            unit.DataContext.Companies.Insert(company);
                            unit.Save();
                        }
                    }
                    // Only reached with null when the selected CompanyId matches no company.
                    if (company == null)
                    {
                        return new ValidateResult(ValidateResultType.insufficientData, "ImportAsCompany");
                    }

                    // The importer always takes the resolved company id, replacing whatever id the
                    // caller set.
                    toCreate.ImportAsCompany = company.CompanyId;
                    // Importers are stored as task definitions (class JobMergeImport).
                    var definition = toCreate.ToDefinition();
                    definition.Name = toCreate.Name;
                    definition.IsSchedulable = toCreate.IsSchedulable;
                    _repositoryFactory.Create<IPATaskRepository>(unit).Create(definition);
                    toCreate.TaskId = definition.TaskId;
                    // The result carries the new importer id, which is assigned when it is stored.
                    return new ValidateResult { SavedId = definition.TaskId };
                }
            }
            catch (Exception ex)
            {
                LogException(Log, null, ex);
                throw;
            }
        }

        /// <summary>
        /// <see cref="IJobMergeImportService.Attach"/>
        /// </summary>
        public void Attach(JobMergeImporter toUpdate)
        {
            var result = UpdateImport(toUpdate);
            if (!result.Success)
                throw new InvalidOperationException(string.Join(" ", result.Errors.Select(e => e.Message)));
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
                    var repo = _repositoryFactory.Create<IPATaskRepository>(unit);
                    var existing = repo.Get(toUpdate.TaskId);
                    if (existing == null)
                    {
                        return new ValidateResult(false, "Found no existing import with the specified ID.");
                    }
                    existing.Name = toUpdate.Name;
                    existing.TaskDefinitionBlob = toUpdate.ToDefinition().TaskDefinitionBlob;
                    repo.Update(existing);
                    return new ValidateResult { SavedId = existing.TaskId }; 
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
                // Keeps at most one merge code per import and field: an existing override is
                // updated, otherwise a new one is added to the importer's overrides.
                var importer = this.GetImport(importId);
                var result = UpdateFieldMergeCodeOverrides(fieldId, mergeCode, importer.OverriddenFieldMergeCodes);
                return result.Success ? this.UpdateImport(importer) : result;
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
                    var definition = _repositoryFactory.Create<IPATaskRepository>(unit).Get(importId);
                    var found = PATask.FromDefinition<JobMergeImporter>(definition);
                    if (found != null)
                    {
                        found.TaskId = definition.TaskId;
                        found.Name = definition.Name;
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
            using (var unit = base.NewUnitOfWork())
            {
                var found = _repositoryFactory.Create<IPATaskRepository>(unit).GetWithNewestStatus(importId);
                // A missing importer gives null rather than a task that wraps null.
                if (found == null)
                {
                    return null;
                }

                return new PATaskWithStatus(found);
            }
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
                    // Returns the 25 highest ids of the importers not deleted, which are the most
                    // recently created, newest first.
                    var list = _repositoryFactory.Create<IPATaskRepository>(unit).ListWithStatus(PATaskClass.JobMergeImport).OrderByDescending(x => x.Definition.TaskId).ToList();
                    return list.Select(x => new PATaskWithStatus(x)).Where(x => !((JobMergeImporter)x.Task).IsDeleted).Take(25).ToList(); 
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
                // Get the importer.
                var importer = this.GetImport(importId);
                if (importer == null)
                {
                    return null;
                }

                mergeCodes = this.GetImportFieldMergeCodes(importer);
                return importer; 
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
                // The defaults with the importer's overrides laid over them.
                var results = GetDefaultFieldMergeCodes();
                foreach (var o in importer.OverriddenFieldMergeCodes)
                {
                    var merge = results.FirstOrDefault(m => m.FieldId == o.FieldId);
                    if (merge != null)
                    {
                        merge.MergeCode = o.MergeCode;
                        merge.Overridden = true;
                    }
                }
                return results; 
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
                // The value's field is the one the merge code names.
                importValue.FieldId = fieldMergeCode.FieldId;

                // Next check for existing value
                var previous = this._fieldService.GetFieldValue(importValue.FieldId, importValue.ParentValueId, importValue.Code);
                var ret = new ValidateResult(false);
                if (previous == null)
                {
                    ret = this._fieldService.CreateFieldValue(importValue);
                }
                else if (overwriteExisting)
                {
                    // The stored row's id is reused so the update replaces it instead of adding a
                    // second value.
                    importValue.ValueId = previous.ValueId;
                    ret = this._fieldService.UpdateFieldValue(importValue);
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
                    // Lookup existing company.
                    var ret = this.CompanyLookup(unit, importUser.CompanyId);
                    if (!ret.Success)
                    {
                        Log.Trace(ret.ToString());
                        return ret;
                    }
                    // The unit of work is disposed before BulkInsertUser, which writes through its
                    // own service.
                    importUser.CompanyId = ret.SavedId;
                }

                // Company has been mapped to a definite id, action the user import (a user with
                // the same network name is updated). The file's id maps to the stored one.
                var importId = importUser.UserId;
                importUser.UserId = 0;
                var result = this._userService.BulkInsertUser(importUser);
                if (result.Success)
                {
                    this.MissingUserIds[importId] = importUser.UserId;
                }
                return result;
            }
            catch (Exception ex)
            {
                // The username is logged to identify which record failed.
                LogException(Log, importUser.NetworkName, ex);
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
                    var ret = this.CompanyLookup(unit, importCopier.CompanyId);
                    if (!ret.Success)
                    {
                        Log.Trace(ret.ToString());
                        return ret;
                    }
                    importCopier.CompanyId = ret.SavedId;

                    // Company has been mapped to a definite id, action the copier import
                    _repositoryFactory.Create<ICopierRepository>(unit).Create(importCopier);
                    return new ValidateResult { SavedId = importCopier.DeviceId };
                }
            }
            catch (Exception ex)
            {
                LogException(Log, importCopier.Name, ex);
                throw;
            }
        }

        /// <summary>
        /// Locate the printer by its MAC address, else by host and name; if toImport is not found,
        /// create printer.
        /// </summary>
        /// <param name="toImport">Unsaved printer to import.</param>
        /// <returns>ValidateResult</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ValidateResult ImportPrinter(BrareTra.RALNOTEC.Models.Printer toImport)
        {
            try
            {
                using (var unit = base.NewUnitOfWork())
                {
                    // Lookup existing printer's company
                    var ret = this.CompanyLookup(unit, toImport.CompanyId);
                    if (!ret.Success)
                    {
                        Log.Trace(ret.ToString());
                        return ret;
                    }
                    toImport.CompanyId = ret.SavedId;
                }

                // The file's id is the other server's: the printer is located by its MAC address,
                // else by host and name, and created when not found. The file's id maps to it.
                var importId = toImport.DeviceId;
                toImport.DeviceId = 0;
                var found = this._printerService.FindExistingPrinter(toImport);
                var result = found != null ? new ValidateResult() : this._printerService.Create(toImport);
                if (result.Success)
                {
                    this.MissingPrinterIds[importId] = (found ?? toImport).DeviceId;
                    result.SavedId = (found ?? toImport).DeviceId;
                }
                return result;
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
                    // verify given ids for company and user
                    var exists = this.CompanyLookup(unit, toImport.CompanyId);
                    if (!exists.Success)
                    {
                        Log.Trace(exists.ToString());
                        return exists;
                    }
                    toImport.CompanyId = exists.SavedId;
                    exists = this.UserLookup(unit, toImport.UserId);
                    if (!exists.Success)
                    {
                        Log.Trace(exists.ToString());
                        return exists;
                    }
                    toImport.UserId = exists.SavedId;
                    exists = this.PrinterLookup(unit, toImport.DeviceId);
                    if (!exists.Success)
                    {
                        Log.Trace(exists.ToString());
                        return exists;
                    }
                    toImport.DeviceId = exists.SavedId;
                }

                // Check we don't already have a job before importing new job.
                var jobExists = this.TryLookupJobWithSameImportId(toImport);
                if (jobExists.SavedId != 0 && duplicateOption != PAJobMergeImportDuplicateOption.Allow)
                {
                    // Job already exists, abort or overwrite
                    if (duplicateOption == PAJobMergeImportDuplicateOption.Ignore)
                    {
                        var duplicate = new ValidateResult();
                        duplicate.AddError("A job with the same import id already exists.", "ImportId");
                        return duplicate;
                    }
                    using (var unit = base.NewUnitOfWork())
                    {
                        var jobId = jobExists.SavedId;
                        // For a replace, the existing job and its custom values are removed, and
                        // the new job is inserted as a separate row.
                        unit.DataContext.Database.ExecuteSqlCommand("DELETE FROM JobCustomValue WHERE JobId = @p0", jobId);
                        unit.DataContext.Jobs.Remove(unit.DataContext.Jobs.First(x => x.JobId == jobId));
                        unit.Save();
                    }
                }

                using (var unit = base.NewUnitOfWork())
                {
                    // Every inserted job is stamped with the import time, whatever the file held.
                    toImport.JobId = 0;
                    toImport.DateModified = DateTime.Now;
                    unit.DataContext.Jobs.Insert(toImport);
                    unit.Save();
                    var priced = toImport.CalculatedValues ?? new JobCalculations();
                    unit.DataContext.Database.ExecuteSqlCommand("UPDATE Job SET LogicalPages = @p0, PhysicalPages = @p1, TotalCost = @p2, BWUnitCost = @p3, ColorUnitCost = @p4, AddedCost = @p5 WHERE JobId = @p6",
                        priced.LogicalPages, priced.PhysicalPages, priced.TotalCost, priced.BWUnitCost, priced.ColorUnitCost, priced.AddedCost, toImport.JobId);
                    foreach (var value in toImport.CustomFieldValues ?? new List<JobCustomValue>())
                    {
                        unit.DataContext.Database.ExecuteSqlCommand("INSERT INTO JobCustomValue (JobId, FieldId, ValueId, Code, Description) VALUES (@p0, @p1, @p2, @p3, @p4)",
                            toImport.JobId, value.FieldId, value.ValueId, value.Code, value.Description);
                    }
                    return new ValidateResult { SavedId = toImport.JobId };
                }
            }
            catch (Exception ex)
            {
                LogException(Log, toImport.DocumentName, ex);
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
                return new ValidateResult(); 
            }
            catch (Exception ex)
            {
                LogException(Log, null, ex);
                throw;
            }
        }

        /// <summary>
        /// Check if job can be imported based on duplicate records: the same user, printer,
        /// document and print time in the same company.
        /// </summary>
        /// <param name="import">Job to check for existing records of.</param>
        /// <returns>ValidateResult, SavedId the existing job's id (0 when none)</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private ValidateResult TryLookupJobWithSameImportId(Models.Job import)
        {
            try
            {
                using (var unit = base.NewUnitOfWork())
                {
                    var foundExisting = unit.DataContext.Jobs.FirstOrDefault(x => x.CompanyId == import.CompanyId && x.UserId == import.UserId
                        && x.DeviceId == import.DeviceId && x.DocumentName == import.DocumentName && x.DatePrinted == import.DatePrinted);
                    if (foundExisting != null)
                    {
                        // SavedId is the existing JobId, which ImportJob uses to remove the old job.
                        return new ValidateResult { SavedId = foundExisting.JobId };
                    }
                }

                // Outcome is we didn't find any job with the same fields
                return new ValidateResult(true);
            }
            catch (Exception ex)
            {
                LogException(Log, null, ex);
                throw;
            }
        }

        /// <summary>
        /// The stored company the record belongs to: the given id when that company exists, else
        /// the default company (1) when the record names none.
        /// </summary>
        private ValidateResult CompanyLookup(BrareTraUnitOfWork unit, int companyId)
        {
            var id = companyId == 0 ? 1 : companyId;
            if (!unit.DataContext.Companies.Any(x => x.CompanyId == id))
            {
                var missing = new ValidateResult();
                missing.AddError("Company " + id + " does not exist.", "CompanyId");
                return missing;
            }
            return new ValidateResult { SavedId = id };
        }

        /// <summary>
        /// The stored printer for the file's printer id, mapped by ImportPrinter in this run.
        /// </summary>
        private ValidateResult PrinterLookup(BrareTraUnitOfWork unit, int deviceId)
        {
            int id;
            if (!this.MissingPrinterIds.TryGetValue(deviceId, out id))
            {
                var missing = new ValidateResult();
                missing.AddError("Printer " + deviceId + " of the merge file was not imported.", "DeviceId");
                return missing;
            }
            return new ValidateResult { SavedId = id };
        }

        /// <summary>
        /// The stored user for the file's user id, mapped by ImportUser in this run.
        /// </summary>
        private ValidateResult UserLookup(BrareTraUnitOfWork unit, int userId)
        {
            int id;
            if (!this.MissingUserIds.TryGetValue(userId, out id))
            {
                var missing = new ValidateResult();
                missing.AddError("User " + userId + " of the merge file was not imported.", "UserId");
                return missing;
            }
            return new ValidateResult { SavedId = id };
        }
    }
}

#pragma warning restore 1591
