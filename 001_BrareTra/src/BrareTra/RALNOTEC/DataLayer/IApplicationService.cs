/*
 * Service operations on applications: create and update return a ValidateResult, while the track
 * setting and delete return nothing and the lookups return their data.
 */
using BrareTra.RALNOTEC.Models;
using System.Collections.Generic;

namespace BrareTra.RALNOTEC.DataLayer
{
	public interface IApplicationService
	{
		ValidateResult CreateApplication(Application toCreate);
		ValidateResult UpdateApplication(Application toUpdate);
		void UpdateTrackListedOnly(bool enabled);
		void DeleteApplication(int applicationId);
		Application GetApplication(int id);
		List<Application> GetAllApplications();
		List<Application> GetIgnoredOrCustomBehaviorApps();
	}
}
