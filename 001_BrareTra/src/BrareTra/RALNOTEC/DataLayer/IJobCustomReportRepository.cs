using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
	/// <summary>
	/// Interface to the <see cref="JobCustomReport"/> data store.
	/// </summary>
	public interface IJobCustomReportRepository
	{
		/// <summary>
		/// Creates a new <see cref="JobCustomReport"/> in the data store.
		/// </summary>
		void Create(JobCustomReport toCreate);

		/// <summary>
		/// Gets a list of all existing <see cref="JobCustomReport">Custom Reports</see> in the data store.
		/// </summary>
		List<JobCustomReport> ListAll();

		/// <summary>
		/// Gets a list of all existing <see cref="JobCustomReport">Custom Reports</see> assigned to a specific user from the data store.
		/// </summary>
		List<JobCustomReport> ListAllForUser(int userId);

		/// <summary>
		/// Gets a single <see cref="JobCustomReport"/> from the data store.
		/// </summary>
		JobCustomReport GetById(int id);

		/// <summary>
		/// Gets a single <see cref="JobCustomReport"/> from the data store.
		/// </summary>
		JobCustomReport GetByName(string name);


		/// <summary>
		/// Updates a all details for a <see cref="JobCustomReport"/> in the data store.
		/// </summary>
		/// <remarks>This method will remove any exixting user assignments.</remarks>
		void Update(JobCustomReport toUpdate);

		/// <summary>
		/// Deletes an existing <see cref="JobCustomReport"/> from the data store.
		/// </summary>
		void Delete(int reportId);
	}
}
