using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
	/// <summary>
	/// Interface to all business logic relating to <see cref="Company"/> entities in the system.
	/// </summary>
	public interface ICompanyService
	{
		/// <summary>
		/// Gets a single specified <see cref="Company"/> from the system.
		/// </summary>
		/// <remarks>This method will throw an exception if the specified company can not be found.</remarks>
		BrareTra.RALNOTEC.Models.Company GetCompany(int companyId);
		
		/// <summary>
		/// Gets the default <see cref="Company"/> from the system.
		/// </summary>
		/// <remarks>This method is used when we need to return a company until we know how to assocaite them - i.e. until the 6.x to 7.x tool is setup.</remarks>
		BrareTra.RALNOTEC.Models.Company GetDefaultCompany();
		
		/// <summary>
		/// Gets a list of all merged <see cref="Company">Companies</see> from the system.
		/// </summary>
		List<BrareTra.RALNOTEC.Models.Company> GetMergedCompanies();

		/// <summary>
		/// Returns a list of all <see cref="Company">Companies</see> in the system whose name properties match the search term
		/// </summary>
		List<BrareTra.RALNOTEC.Models.Company> Search(string searchTerm);

		/// <summary>
		/// Registers a new <see cref="Company"/> in the system
		/// </summary>
		/// <remarks>this method will fail if the new company has the same name as an existing company, or is missing mandatory information.</remarks>
		ValidateResult CreateCompany(BrareTra.RALNOTEC.Models.Company toCreate);

		/// <summary>
		/// Updates an existing <see cref="Company"/> in the system
		/// </summary>
		/// <remarks>this method will fail if the company has the same name as another existing company, or is missing mandatory information.</remarks>
		ValidateResult UpdateCompany(BrareTra.RALNOTEC.Models.Company toUpdate);

		/// <summary>
		/// Deletes an existing <see cref="Company"/> from the system.
		/// </summary>
		/// <remarks>This method is only valid is there are multiple companies present in the system.</remarks>
		ValidateResult DeleteCompany(int companyId);

		/// <summary>
		/// Determines if there are multiple <see cref="Company">companies</see> present in the system.
		/// </summary>
		/// <remarks>This method can be used to determine if users can see a "company" view on Web Desktop</remarks>
		bool HasMultipleCompanies();
	}
}
