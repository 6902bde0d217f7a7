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
            ValidateResult validateResult = toCreate.Validate();
            if (!validateResult.Success)
                return validateResult;

            using (var context = new BrareTraEntities())
            {
                // The process name identifies the application.
                if (context.Applications.Any(a => a.ProcessName == toCreate.ProcessName))
                {
                    validateResult.AddError("The specified Application Name already exists.", "ProcessName");
                    return validateResult;
                }
                context.Applications.Add(toCreate);
                context.SaveChanges();
            }
            validateResult.SavedId = toCreate.ApplicationId;
            return validateResult;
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
            ValidateResult validateResult = toUpdate.Validate();
            if (!validateResult.Success)
                return validateResult;

            using (var context = new BrareTraEntities())
            {
                Application original = context.Applications.Find(toUpdate.ApplicationId);
                if (original == null)
                {
                    validateResult.AddError("The Application passed in is not a valid application.", "Application");
                    return validateResult;
                }
                context.Entry(original).CurrentValues.SetValues(toUpdate);
                context.SaveChanges();
            }
            validateResult.SavedId = toUpdate.ApplicationId;
            return validateResult;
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
            using (var context = new BrareTraEntities())
                return context.Applications.Find(id);
        }


        /// <summary>
        /// Gets all Applications stored in the db
        /// </summary>
        /// <returns></returns>
        public List<Application> GetAllApplications()
        {
            using (var context = new BrareTraEntities())
                return context.Applications.OrderBy(a => a.ProcessName).ToList();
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
            using (var context = new BrareTraEntities())
            {
                Application stored = context.Applications.Find(applicationId);
                if (stored == null)
                    return;
                context.Applications.Remove(stored);
                context.SaveChanges();
            }
        }
        #endregion
    }
}
