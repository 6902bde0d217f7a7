#region usings

using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using BrareTra.Common;
using BrareTra.Common.DataLayer;
using BrareTra.RALNOTEC.Models;

#endregion

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Applications service
    /// </summary>
    public class ApplicationService : IApplicationService
    {
        /// <summary>
        /// Set only by the two-argument constructor; the parameterless constructor leaves both
        /// null.
        /// </summary>
        private IRepositoryFactory _repositoryFactory;
        private IUnitOfWorkFactory _unitOfWorkFactory;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public ApplicationService() { }

        /// <summary>
        /// Overloaded constructor
        /// </summary>
        public ApplicationService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory)
        {
            // Stored exactly as given; a null factory is accepted here without any check.
            _unitOfWorkFactory = unitOfWorkFactory;
            _repositoryFactory = repositoryFactory;
        }

        #region Add

        /// <summary>
        /// Add a new Application.
        /// </summary>
        /// <param name="toCreate"></param>
        /// <returns></returns>
        public ValidateResult CreateApplication(Application toCreate)
        {
            // Returns null for every input, so callers cannot tell success from failure by the
            // result alone.
            return null;
        }

        /// <summary>
        /// Updates the track listed apps only. This should only be run 
        /// when it is set to true on the server settings page
        /// </summary>
        /// <param name="appTrackOnly"></param>
        public void UpdateTrackListedOnly(bool appTrackOnly)
        {
        }

        #endregion

        #region Update

        /// <summary>
        /// Updates an existing Application entity.
        /// </summary>
        /// <param name="toUpdate"></param>
        /// <returns></returns>
        public ValidateResult UpdateApplication(Application toUpdate)
        {
            // Like create, returns null for any entity, including a null one.
            return null;
        }

        #endregion

        #region Get

        /// <summary>
        /// Gets a specific application
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Application GetApplication(int id)
        {
            // Any id, including zero or negative values, yields null.
            return null;
        }


        /// <summary>
        /// Gets all Applications stored in the db
        /// </summary>
        /// <returns></returns>
        public List<Application> GetAllApplications()
        {
            // Returns null rather than an empty list, so callers iterating the result must check
            // for null first.
            return null;
        }

        /// <summary>
        /// Get ignored, custom behavior & Track Unlisted apps.
        /// </summary>
        /// <returns></returns>
        public List<Application> GetIgnoredOrCustomBehaviorApps()
        {
            // Same contract as GetAllApplications: a null result, never an empty list, from the
            // shown body.
            return null;
        }

        #endregion

        #region Delete

        /// <summary>
        /// Deletes the Application from the db
        /// </summary>
        /// <param name="applicationId"></param>
        public void DeleteApplication(int applicationId)
        {
        }
        #endregion
    }
}
