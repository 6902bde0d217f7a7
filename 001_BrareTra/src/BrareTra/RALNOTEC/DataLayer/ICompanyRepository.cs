using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Interface to the <see cref="Company"/> data store.
    /// </summary>
    public interface ICompanyRepository
    {
        /// <summary>
        /// Gets a single <see cref="Company"/> from the data store.
        /// </summary>
        BrareTra.RALNOTEC.Models.Company Get(int companyId);

        /// <summary>
        /// Gets a list of all <see cref="Company">Companies</see> in the system, including merged companies.
        /// </summary>
        List<BrareTra.RALNOTEC.Models.Company> ListAll();

        /// <summary>
        /// Returns a list of all <see cref="Company">Companies</see> in the system whose <see cref="Company.Name"/> property contains the search term.
        /// </summary>
        List<BrareTra.RALNOTEC.Models.Company> ListForSearch(string searchTerm);

        /// <summary>
        /// Gets a list of all <see cref="Company">Companies</see> that have been merged.
        /// </summary>
        List<BrareTra.RALNOTEC.Models.Company> ListMerged();

        /// <summary>
        /// Creates a new <see cref="Company"/>
        /// </summary>
        void Create(BrareTra.RALNOTEC.Models.Company toCreate);

        /// <summary>
        /// Updates a single <see cref="Company"/>
        /// </summary>
        void Update(BrareTra.RALNOTEC.Models.Company toUpdate);

        /// <summary>
        /// Deletes an existing <see cref="Company"/>
        /// </summary>
        void Delete(int companyId);

        /// <summary>
        /// Determines if a <see cref="Company"/> exists; This flavour of the call uses the company Id.
        /// </summary>
        bool Exists(int companyId);

        /// <summary>
        /// Determines if a <see cref="Company"/> already exists; This flavour of the call uses the company name to check for duplicates.
        /// </summary>
        /// <remarks>The "toCheck" parameter needs to have the Name property populated;.</remarks>
        bool IsDuplicate(BrareTra.RALNOTEC.Models.Company toCheck);

        /// <summary>
        /// Determines if the data store contains more than a single <see cref="Company"/>
        /// </summary>
        bool HasMultipleCompanies();
    }
}
