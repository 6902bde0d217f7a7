using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
	/// <summary>
	/// Interface to the <see cref="DashboardComponent"/> data store.
	/// </summary>
	public interface IDashboardComponentRepository
	{
		/// <summary>
		/// Gets a single <see cref="DashboardComponent"/> from the data store.
		/// </summary>
		DashboardComponent Get(int id);

		/// <summary>
		/// Gets a list of <see cref="DashboardComponent">Dashboard Component</see> records, which belong to a specific user from the data store.
		/// </summary>
		List<DashboardComponent> GetForUser(int userId);

		/// <summary>
		/// Creates a new <see cref="DashboardComponent"/> in the data store.
		/// </summary>
		void Create(DashboardComponent toCreate);

		/// <summary>
		/// Updates a single <see cref="DashboardComponent"/> in the data store.
		/// </summary>
		void Update(DashboardComponent toUpdate);

		/// <summary>
		/// Deltes a single existing <see cref="DashboardComponent"/> in thed ata store.
		/// </summary>
		void Delete(int toDelete);

		/// <summary>
		/// Deletes all existing <see cref="DashboardComponent">Dashboard Components</see> in the data store, which belong to a specific user from the data store.
		/// </summary>
		void DeleteAllForUser(int userId);

	}

}
