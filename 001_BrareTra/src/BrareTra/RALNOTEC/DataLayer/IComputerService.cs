using BrareTra.RALNOTEC.Models;
using System.Collections.Generic;

namespace BrareTra.RALNOTEC.DataLayer
{
	/// <summary>
	/// Interface to the <see cref="Computer"/> data store.
	/// </summary>
	public interface IComputerService
	{
		/// <summary>
		/// Creates a new <see cref="Computer"/> in the data store.
		/// </summary>
		BrareTra.RALNOTEC.Models.ValidateResult Create(BrareTra.RALNOTEC.Models.Computer toCreate);

		/// <summary>
		/// Creates a sparse <see cref="Computer"/> in the data store, if it does not exist.
		/// </summary>
		BrareTra.RALNOTEC.Models.ValidateResult AddUpdate(string computerName, string clientVersion);

		/// <summary>
		/// Updates an existing <see cref="Computer"/> in the data store.
		/// </summary>
		BrareTra.RALNOTEC.Models.ValidateResult Update(BrareTra.RALNOTEC.Models.Computer toUpdate);

		/// <summary>
		/// Updates all <see cref="Computer"/> records with the Authentication and Disconnected printjob Options specified.
		/// </summary>
		BrareTra.RALNOTEC.Models.ValidateResult UpdateAllComputers(PAAuthenticationOption? authOption, PADisconnectedOption? disconnectedOption);

		/// <summary>
		/// Gets an existing <see cref="Computer"/> from the data store, using its Id.
		/// </summary>
		BrareTra.RALNOTEC.Models.Computer Get(int computerId);

		/// <summary>
		/// Gets an existing <see cref="Computer"/> from the data store, using its name.
		/// </summary>
		BrareTra.RALNOTEC.Models.Computer Get(string computerName);

		/// <summary>
		/// Gets a list of all <see cref="Computer">Computers</see> from the data store, which match the filter and page settings.
		/// </summary>
		/// <param name="filter">The flter to be applied to the <see cref="Computer.Name"/> property.</param>
		/// <param name="pageInfo">The page settings (such as the number and size of the pages to return).</param>
		/// <param name="totalCount">The total record count for the records identifed in accordance with the search criteria.</param>
		List<BrareTra.RALNOTEC.Models.Computer> SearchComputers(string filter, PagingInfo pageInfo, out int totalCount);

		/// <summary>
		/// Deletes a list of existing <see cref="Computer">Computers</see> in the data store.
		/// </summary>
		ValidateResult DeleteComputers(List<int> ids);

		/// <summary>
		/// Deletes the computers of the list that exist (userId: the user deleting them, for the log); answers how many went.
		/// </summary>
		int Delete(List<int> ids, int? userId);

		/// <summary>
		/// The computers whose name holds the paging's Term (none: all), ordered by name, a page of them.
		/// </summary>
		List<BrareTra.RALNOTEC.Models.Computer> List(PagingInfo pageInfo, out int totalCount);

		/// <summary>
		/// The computer to edit (an administrator edits any computer).
		/// </summary>
		BrareTra.RALNOTEC.Models.Computer GetComputerForEdit(int id, System.Security.Principal.IIdentity user);

		/// <summary>
		/// Whether the user may also approve the computer: this program's computers need no approval (false).
		/// </summary>
		bool CanAlsoApprove(System.Security.Principal.IIdentity user, int id);

		/// <summary>
		/// Stores the options of the computer given (by its ComputerId) as the user's change; its name,
		/// client version and activity stay as its client reported them. approve: none is needed here.
		/// </summary>
		BrareTra.RALNOTEC.Models.ValidateResult Store(BrareTra.RALNOTEC.Models.Computer toStore, System.Security.Principal.IIdentity user, bool approve);
	}
}
