/*
 * Stores and reads company records, using the factory fields inherited from BaseService directly.
 * Create checks for a unique external key and a unique name. Update copies the editable fields and
 * guards the merge setting on the users' default company. After its unit of work closes, update
 * also writes the calendar id and API token, and removes the default company when needed, through
 * separate DataLayerUtility statements. Delete is done entirely by a stored procedure. The read
 * methods return one company, the merged list from vw_UserCompanyMerged, or a name search, or
 * report whether the user sees more than one non-deleted company.
 */
using System.Collections.Generic;
using System.Linq;
using BrareTra.Common.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Util.DataLayer;
using System;

namespace BrareTra.RALNOTEC.DataLayer
{
    public class CompanyService : BaseService, ICompanyService
    {
        public CompanyService()
        {
        }

        /// <summary>
        /// These factories land in the base fields that every method here reads; the parameterless
        /// constructor sets none.
        /// </summary>
        public CompanyService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory)
            : base(unitOfWorkFactory, repositoryFactory)
        {
        }

        /// <summary>
        /// Creates the company.
        /// </summary>
        /// <param name="company">The company.</param>
        /// <returns></returns>
        public ValidateResult CreateCompany(Company toCreate)
        {
            // No model Validate call is made here, so the only errors come from the duplicate
            // checks below.
            ValidateResult validateResult = new ValidateResult();                         
            
            // Need to make sure dept/grp is blank if using domain auth */
            if (toCreate.AuthType == Models.AuthenticationSource.ActiveDirectory)
            {
                // Because GroupFilter is blanked before the insert, an ActiveDirectory company is
                // stored with an empty GroupFilter whatever the caller sent.
                toCreate.GroupFilter = string.Empty;
            }
            
            using (_unitOfWorkFactory.New(PaRepositoryFactory.PaUnitOfWorkName))
            {
                IRepository<Company> repo = _repositoryFactory.New<Company>();
                // Both checks run, so a clash on external key and on name yields two errors
                // together, and either one stops the insert.
                if (repo.Exists(c => c.ExternalKey == toCreate.ExternalKey))
                    validateResult.AddValidationError(Models.ValidationErrorType.SaveFailed, "ExternalKey", "The specified External Key already exists.");
                if (repo.Exists(c => c.Name == toCreate.Name))
                    validateResult.AddValidationError(Models.ValidationErrorType.SaveFailed, "Name", "The specified Company Name already exists.");

                if (validateResult.ValidationSucceeded == false)
                    return validateResult;

                var createdCompany = repo.Insert(toCreate);

                validateResult.AddKeyIfNotExists(createdCompany.CompanyId);
            }

            return validateResult;
        }

        /// <summary>
        /// Deletes the company.
        /// </summary>
        /// <param name="companyId">The company id.</param>
        public ValidateResult DeleteCompany(int companyId)
        {
            ValidateResult validateResult = new ValidateResult();
            // The whole delete runs in the RemoveCompanyAndThenRefreshOrganizationalChart_sp
            // procedure with @CompanyId, outside any unit of work; the returned result never holds
            // errors or a key.
            DataLayerUtility
                .ExecuteNonquery(
                    "exec RemoveCompanyAndThenRefreshOrganizationalChart_sp",
                    new [] { Tuple.Create("@CompanyId", (object)companyId) });
            return validateResult;
        }

        /// <summary>
        /// Gets the company.
        /// </summary>
        /// <param name="companyId">The company id.</param>
        /// <returns></returns>
        public Company GetCompany(int companyId)
        {
            using (_unitOfWorkFactory.New(PaRepositoryFactory.PaUnitOfWorkName))
            {
                IRepository<Company> repo = _repositoryFactory.New<Company>();

                return repo.Find(companyId);
            }

        }

        public Company GetDefaultCompany()
        {
            // The default company is the one with CompanyId 1.
            return GetCompany(1);
        }

        /// <summary>
        /// Gets the companies the current user has access to.
        /// </summary>
        /// <returns></returns>
        public List<Company> GetMergedCompanies()
        {
            using (_unitOfWorkFactory.New(PaRepositoryFactory.PaUnitOfWorkName))
            {
                return _repositoryFactory
                    .New<Company>()
                    .ExecSqlQuery<Company>("SELECT * FROM vw_UserCompanyMerged")
                    .ToList();
            }
        }

        /// <summary>
        /// Determines whether the user has multiple companies.
        /// </summary>
        /// <returns></returns>
        public bool HasMultipleCompanies()
        {
            using (_unitOfWorkFactory.New(PaRepositoryFactory.PaUnitOfWorkName))
            {
                // Counts the vw_UserCompany rows whose Company is not deleted and returns true
                // only for two or more, so zero or one gives false.
                return _repositoryFactory
                    .New<Company>()
                    .ExecSqlQuery<Company>("SELECT vw_UserCompany.* FROM vw_UserCompany " +
                        "JOIN Company ON Company.CompanyId = vw_UserCompany.CompanyId " +
                        "WHERE Company.Deleted = 0")
                    .ToList().Count() > 1;
            }
        }
        

        /// <summary>
        /// Searches the companies by name.
        /// </summary>
        /// <returns></returns>
        public List<Company> Search(string searchTerm)
        {
            using (_unitOfWorkFactory.New(PaRepositoryFactory.PaUnitOfWorkName))
            {
                // Trim throws on a null term. After trimming, an empty term makes the pattern
                // '%%', which matches every non-null name, while "  abc " finds names containing
                // "abc", ordered by name.
                var trimmed = searchTerm.Trim();
                return _repositoryFactory
                    .New<Company>()
                    .ExecSqlQuery<Company>(
                        "SELECT Company.* FROM Company " +
                        "WHERE Company.Name LIKE '%'+@searchTerm+'%' " +
                        "ORDER BY Company.Name",
                        Tuple.Create("@searchTerm", (object)trimmed)).ToList() ;
            }
        }
        

        /// <summary>
        /// Updates the company.
        /// </summary>
        /// <param name="company">The company.</param>
        /// <returns></returns>
        public ValidateResult UpdateCompany(Company toUpdate)
        {
            ValidateResult validateResult = new ValidateResult();
            
            
            // The key is added before any check, so every result, including failures, carries the
            // company id.
            validateResult.AddKeyIfNotExists(toUpdate.CompanyId);

            int? removeAsDefaultCompany = null;
            using (_unitOfWorkFactory.New(PaRepositoryFactory.PaUnitOfWorkName))
            {
                IRepository<Company> repo = _repositoryFactory.New<Company>();

                Company originalCompany = repo.Find(toUpdate.CompanyId);
                if (toUpdate.CompanyId != originalCompany.CompanyId)
                {
                    validateResult.AddValidationError(Models.ValidationErrorType.SaveFailed, "Company", "The Company passed in is not a valid Company.");
                    return validateResult;
                }

                // Switching off merging on the company that is the users' default is guarded.
                // Example: with 3 merged companies the update is refused with an "Allow Merge"
                // error and nothing is saved; with 1, the update goes on and the id is kept for
                // RemoveDefaultCompany after the save. GetMergedCompanies opens its own unit of
                // work while this one is still open.
                if (!toUpdate.AllowMerge && originalCompany.UsersDefault)
                {
                    var mergedCompanies = GetMergedCompanies();
                    if (mergedCompanies.Count > 1)
                    {
                        validateResult.AddValidationError(Models.ValidationErrorType.SaveFailed,
                            "Allow Merge",
                            "This company has merged companies and is the default. You cannot disable merged companies until the default company is changed.");
                        return validateResult;
                    }
                    else
                    {
                        // This is the company being updated.
                        removeAsDefaultCompany = originalCompany.CompanyId;
                    }
                }

                if (validateResult.ValidationSucceeded == false)
                    return validateResult;

                // Only these fields are copied onto the stored entity; EventCalendarId and
                // ApiToken are written by the separate statement below instead.
                originalCompany.Name = toUpdate.Name;
                originalCompany.Description = toUpdate.Description;
                originalCompany.ExternalKey = toUpdate.ExternalKey;
                originalCompany.Domain = toUpdate.Domain;
                originalCompany.Authenticator = toUpdate.Authenticator;
                originalCompany.AuthType = toUpdate.AuthType;
                originalCompany.GroupFilter = toUpdate.GroupFilter;
                originalCompany.AllowMerge = toUpdate.AllowMerge;

                repo.Update(originalCompany);
            }
            
            // This runs after the unit of work has been disposed, as its own parameterized
            // statement keyed by CompanyId, so these two columns are set even though the entity
            // update above does not copy them.
            DataLayerUtility.ExecuteNonquery(
                @"UPDATE Company SET EventCalendarId = @g, ApiToken = @a
                WHERE CompanyId = @id",
                new []
                {
                    Tuple.Create("@g",(object)toUpdate.EventCalendarId),
                    Tuple.Create("@a",(object)toUpdate.ApiToken),
                    Tuple.Create("@id",(object)toUpdate.CompanyId),
                });

            if (removeAsDefaultCompany.HasValue)
            {
                // This runs only when the merge guard picked this company, and only after both
                // updates have been made.
                DataLayerUtility.ExecuteNonquery(
                    "RemoveDefaultCompany",
                    new[]
                    {
                        Tuple.Create("@CompanyId",(object)removeAsDefaultCompany.Value),
                    });

            }
            

            validateResult.AddKeyIfNotExists(toUpdate.CompanyId);

            return validateResult;
        }
    }
}
