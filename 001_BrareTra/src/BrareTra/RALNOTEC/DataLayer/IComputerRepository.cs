using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
	/// <summary>
	/// Interface to the <see cref="Computer"/> data store.
	/// </summary>
	public interface IComputerRepository
	{
		/// <summary>
		/// Creates a new <see cref="Computer"/> in the data store.
		/// </summary>
		void Create(BrareTra.RALNOTEC.Models.Computer toCreate);

		/// <summary>
		/// Updates a single <see cref="Computer"/> in the data store.
		/// </summary>
		void Update(BrareTra.RALNOTEC.Models.Computer toUpdate);
        
		/// <summary>
		/// Updateds the Last Client Version on a single <see cref="Computer"/> in the data store.
		/// </summary>
		void UpdateLastClient(int computerId, string clientVersion);

		/// <summary>
		/// Resets the <see cref="PAAuthenticationOption"/> and <see cref="PADisconnectedOption"/> properties for all <see cref="Computer"/> records in the data store.
		/// </summary>
		void ResetAuthDisconnectedOptions(PAAuthenticationOption? authOption, PADisconnectedOption? disconnectedOption);

		/// <summary>
		/// Overrides the <see cref="PAAuthenticationOption"/> for <see cref="Computer"/> records in the data store.
		/// </summary>
		/// <remarks>It allows us to reset computer records to their defaults; i.e. any computers that would normally be set to default can be overridden.</remarks>
		void SetAuthOptionFromTo(PAAuthenticationOption from, PAAuthenticationOption to);

		/// <summary>
		/// Deletes a single <see cref="Computer"/> from the data store.
		/// </summary>
		void Delete(int computerId);

		/// <summary>
		/// Gets a <see cref="Computer"/> from the data store using its Id
		/// </summary>
		BrareTra.RALNOTEC.Models.Computer GetById(int computerId);

		/// <summary>
		/// Gets a <see cref="Computer"/> from the data store using its name
		/// </summary>
		BrareTra.RALNOTEC.Models.Computer GetByName(string computer);

		/// <summary>
		/// Gets all <see cref="Computer"/> records from the data store.
		/// </summary>
		List<BrareTra.RALNOTEC.Models.Computer> ListAll();

		/// <summary>
		/// Gets a <see cref="Computer"/> records from the data store, filtered by the parameters provided.
		/// </summary>
		/// <remarks>This overload returns the matching records, in addition to a total record count, via an output parameter.</remarks>
		List<BrareTra.RALNOTEC.Models.Computer> ListMatching(string filter, PagingInfo pageInfo, out int totalCount);
	}
}
