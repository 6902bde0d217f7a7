using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
	/// <summary>
	/// Interface to the <see cref="CopierProfile"/> data store.
	/// </summary>
	public interface ICopierProfileRepository
	{
		/// <summary>
		/// Creates a new <see cref="CopierProfile"/> in the data store
		/// </summary>
		void Create(BrareTra.RALNOTEC.Models.CopierProfile toCreate);

		/// <summary>
		/// Updates all existing details for a single <see cref="CopierProfile"/> in the data store
		/// </summary>
		void Update(BrareTra.RALNOTEC.Models.CopierProfile toUpdate);

		/// <summary>
		/// Updates the embedded device configuration associated with a <see cref="CopierProfile"/> in the data store
		/// </summary>
		void UpdateConfiguration(int profileId, byte[] config);

		/// <summary>
		/// Deletes an existing <see cref="CopierProfile"/> from the data store
		/// </summary>
		void Delete(int profileId);

		/// <summary>
		/// Gets a single <see cref="CopierProfile"/> from the data store, using its Id
		/// </summary>
		BrareTra.RALNOTEC.Models.CopierProfile GetById(int profileId);

		/// <summary>
		/// Gets a list of <see cref="CopierProfileListItem"/> items used for embedded copiers from the data store
		/// </summary>
		List<BrareTra.RALNOTEC.Models.CopierProfileListItem> ListItemsForEmbedded();

		/// <summary>
		/// Gets a list of <see cref="CopierProfileListItem"/> items for a specific <see cref="PACopierType"/> from the data store
		/// </summary>
		List<BrareTra.RALNOTEC.Models.CopierProfileListItem> ListItemsForType(PACopierType type);

		/// <summary>
		/// Gets a list of <see cref="CopierProfile"/> items used for embedded copiers from the data store
		/// </summary>
		List<BrareTra.RALNOTEC.Models.CopierProfile> ListForEmbedded();
	}
}
