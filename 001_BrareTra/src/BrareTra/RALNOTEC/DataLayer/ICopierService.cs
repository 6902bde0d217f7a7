using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
	/// <summary>
	/// Interface to all business logic relating to the <see cref="Copier"/> entity in the system.
	/// </summary>
	public interface ICopierService
	{

		/// <summary>
		/// Gets the <see cref="PACopierType"/> associated with a <see cref="Copier"/> in the data store.
		/// </summary>
		PACopierType? GetType(int deviceId);

		/// <summary>
		/// Gets a single <see cref="Copier"/> from the data store based on the "unique" business criteria; type, copierKey, companyId/
		/// </summary>
		/// <remarks>This method throws an exception if the Copier can not be found.</remarks>
		Copier GetCopier(PACopierType copierType, string copierKey, int companyId = 1);

		/// <summary>
		/// Gets a list of all existing <see cref="Copier">Copiers</see> of a specific <see cref="PACopierType"/>, which have the same parent key value.
		/// </summary>
		/// <remarks>Currently, Copier/Parent relationships only exist for embedded copiers from V/F/U devices</remarks>
		List<Copier> GetCopiersForParent(PACopierType copierType, string parent);

	}
}
