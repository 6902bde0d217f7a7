using BrareTra.RALNOTEC.Models;
using System.Collections.Generic;

namespace BrareTra.RALNOTEC.DataLayer
{
	/// <summary>
	/// Storage for tracked applications, looked up either by name or by ID.
	/// </summary>
	public interface IApplicationRepository
	{
		/// <summary>
		/// Adds a new application record.
		/// </summary>
		void Create(Models.Application toCreate);

		/// <summary>
		/// Updates an existing application
		/// </summary>
		/// <param name="toUpdate">Application object with an ID for the application to update</param>
		void Update(Models.Application toUpdate);

		/// <summary>
		/// Moves every application set to the from option over to the to option in one call.
		/// </summary>
		void UpdateAllTrackOption(PATrackOption from, PATrackOption to);
		/// <summary>
		/// Removes the application with the given ID.
		/// </summary>
		void Delete(int applicationId);
		/// <summary>
		/// Looks up one application by its name.
		/// </summary>
		Application Get(string appName);
		Application Get(int id);
		List<Application> ListAll();
	}
}
