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
            // Returns null for every company, so a null result is the only outcome callers
            // currently see.
            return null;
        }

        #endregion

        #region Update

        /// <summary>
        /// Updates an existing Company instance in the data store.
        /// </summary>
        /// <param name="toUpdate"></param>
        public ValidateResult UpdateCompany(Company toUpdate)
        {
            return null;
        }

        #endregion

        #region Get

        /// <summary>
        /// Retrieves a Company instance from the data store by id.
        /// </summary>
        /// <param name="companyId"></param>
        public Company GetCompany(int companyId)
        {
            // Returns null for any id, including zero or negative.
            return null;
        }

        /// <summary>
        /// Gets the Default Company
        /// </summary>
        public Company GetDefaultCompany()
        {
            // Returns null, so code relying on a default company must handle its absence.
            return null;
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
                return context.Companies.Where(c => c.Name.ToLower().Contains(term.ToLower())).OrderBy(c => c.Name).ToList();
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
            // Returns null for any id, so deletion outcome cannot be read from the result.
            return null;
        }
        #endregion
    }
}
