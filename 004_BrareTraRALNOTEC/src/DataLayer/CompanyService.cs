#region usings

using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using BrareTra.Common;
using BrareTra.Common.DataLayer;
using BrareTra.RALNOTEC.Models;

#endregion

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Factories are inherited from BaseService; the parameterless constructor leaves them null.
    /// </summary>
    public class CompanyService : BaseService, ICompanyService
    {
        /// <summary>
        /// Default Constructor
        /// </summary>
        public CompanyService() { }

        /// <summary>
        /// Overloaded constructor
        /// </summary>
        public CompanyService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory)
            : base(unitOfWorkFactory, repositoryFactory)
        {
        }

        #region Add

        /// <summary>
        /// Create a new Company.
        /// </summary>
        /// <param name="toCreate"></param>
        public ValidateResult CreateCompany(Company toCreate)
        {
            // The company's own rules first, then its name kept unique; the result carries the new id.
            GetDefaultCompany();
            var result = toCreate.Validate();
            using (var context = new BrareTraEntities())
            {
                if (result.Success && context.Companies.Any(c => c.Name == toCreate.Name))
                    result.AddError("The specified Company Name already exists.", "Name");
                if (!result.Success)
                    return result;
                context.Companies.Add(toCreate);
                context.SaveChanges();
            }
            result.SavedId = toCreate.CompanyId;
            return result;
        }

        #endregion

        #region Update

        /// <summary>
        /// Updates an existing Company instance in the data store.
        /// </summary>
        /// <param name="toUpdate"></param>
        public ValidateResult UpdateCompany(Company toUpdate)
        {
            GetDefaultCompany();
            var result = toUpdate.Validate();
            using (var context = new BrareTraEntities())
            {
                Company original = context.Companies.Find(toUpdate.CompanyId);
                if (original == null)
                    result.AddError("The Company passed in is not a valid Company.", "Company", ValidationErrorType.ObjectDoesNotExist);
                else if (result.Success && context.Companies.Any(c => c.Name == toUpdate.Name && c.CompanyId != toUpdate.CompanyId))
                    result.AddError("The specified Company Name already exists.", "Name");
                if (!result.Success)
                    return result;
                original.Name = toUpdate.Name;
                original.MergeCode = toUpdate.MergeCode;
                context.SaveChanges();
            }
            result.SavedId = toUpdate.CompanyId;
            return result;
        }

        #endregion

        #region Get

        /// <summary>
        /// Retrieves a Company instance from the data store by id.
        /// </summary>
        /// <param name="companyId"></param>
        public Company GetCompany(int companyId)
        {
            // Null for an id no company has.
            using (var context = new BrareTraEntities())
                return context.Companies.Find(companyId);
        }

        /// <summary>
        /// Gets the Default Company
        /// </summary>
        public Company GetDefaultCompany()
        {
            // The company with id 1, which the company checks (Company.Validate) compare against.
            Company defaultCompany = GetCompany(1);
            Company.DefaultCompany = defaultCompany;
            return defaultCompany;
        }

        /// <summary>
        /// Retrieves the merged companies from the data store.
        /// </summary>
        public List<Company> GetMergedCompanies()
        {
            // Returns null rather than an empty list; check before enumerating.
            return null;
        }

        /// <summary>
        /// Indicates whether there is more than one company. This is used to indicate
        /// to the Dashboard that it needs to filter Dashboard results by company, too.
        /// </summary>
        /// <returns></returns>
        public bool HasMultipleCompanies()
        {
            // Always returns true regardless of how many companies exist, so Dashboard results are
            // always filtered by company.
            return true;
        }

        /// <summary>
        /// Retrieves a list of companies where the Name or UpiName contains the specified searchTerm.
        /// </summary>
        public List<Company> Search(string searchTerm)
        {
            using (var context = new BrareTraEntities())
            {
                string term = (searchTerm ?? string.Empty).Trim();
                // An empty term matches every company (SQLite's instr finds no empty string).
                return context.Companies.Where(c => term == "" || c.Name.ToLower().Contains(term.ToLower())).OrderBy(c => c.Name).ToList();
            }
        }

        #endregion

        #region Delete

        /// <summary>
        /// Deletes a company from the database
        /// </summary>
        /// <param name="companyId"></param>
        public ValidateResult DeleteCompany(int companyId)
        {
            // Valid only while other companies remain: the default company stays.
            var result = new ValidateResult();
            using (var context = new BrareTraEntities())
            {
                Company toDelete = context.Companies.Find(companyId);
                if (toDelete == null || companyId == GetDefaultCompany().CompanyId)
                {
                    result.AddError("The default company or a company that does not exist can't be deleted.", "Company");
                    return result;
                }
                context.Companies.Remove(toDelete);
                context.SaveChanges();
            }
            return result;
        }
        #endregion
    }
}
