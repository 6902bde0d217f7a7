/*
 * Stores and reads application records: creating with a unique-name check, updating a few display
 * fields, deleting, looking one up, two cached lists from stored procedures, and a procedure call
 * that sets the track-listed-only flag. Each method opens a unit of work named
 * PaRepositoryFactory.PaUnitOfWorkName and obtains its repository inside it. Create and update
 * return a ValidateResult that holds any errors and the application id.
 */
using BrareTra.Common.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Util.Caching;
using BrareTra.RALNOTEC.Util.DataLayer;
using System;
using System.Collections.Generic;

namespace BrareTra.RALNOTEC.DataLayer
{
    public class ApplicationService : IApplicationService
    {
        private IRepositoryFactory _repositoryFactory;
        private IUnitOfWorkFactory _unitOfWorkFactory;

        /// <summary>
        /// The parameterless constructor fixes the Pa factories; the other constructor uses
        /// whatever factories the caller supplies, exactly as given.
        /// </summary>
        public ApplicationService()
        {
            //if for some reason factories are not passed in use default
            _unitOfWorkFactory = new PaUnitOfWorkFactory();
            _repositoryFactory = new PaRepositoryFactory();
        }

        public ApplicationService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            _repositoryFactory = repositoryFactory;
        }

        /// <summary>
        /// Creates the application.
        /// </summary>
        /// <param name="application">The application.</param>
        /// <returns></returns>
        public ValidateResult CreateApplication(Models.Application toCreate)
        {
            // A failed model validation returns at once, so the name check and the insert are
            // skipped.
            ValidateResult validateResult = toCreate.Validate();
            if (validateResult.ValidationSucceeded == false)
            {
                return validateResult;
            }

            using (_unitOfWorkFactory.New(PaRepositoryFactory.PaUnitOfWorkName))
            {
                IRepository<Models.Application> repo = _repositoryFactory.New<Models.Application>();

                // Name equality is the only uniqueness rule here; a clash adds a SaveFailed error
                // on "Name", and nothing is inserted.
                if (repo.Exists(a => a.Name == toCreate.Name))
                    validateResult.AddValidationError(ValidationErrorType.SaveFailed, "Name", "The specified Application Name already exists.");

                if (validateResult.ValidationSucceeded == false)
                {
                    return validateResult;
                }

                var createdApp = repo.Insert(toCreate);

                validateResult.AddKeyIfNotExists(createdApp.ApplicationId);
            }

            return validateResult;
        }

        public void UpdateTrackListedOnly(bool appTrackOnly)
        {
            using (_unitOfWorkFactory.New(PaRepositoryFactory.PaUnitOfWorkName))
            {
                IRepository<Models.Application> repo = _repositoryFactory.New<Models.Application>();

                // The flag is passed to the UpdateAppTrackListedOnly stored procedure as its
                // single AppTrackOnly parameter. No row is named, so which applications change is
                // left to that procedure.
                repo.NonQueryWithProcedure("UpdateAppTrackListedOnly", new List<Tuple<string, object>> { Tuple.Create("AppTrackOnly", (object)appTrackOnly) });
            }
        }

        /// <summary>
        /// Updates the application.
        /// </summary>
        /// <param name="application">The application.</param>
        /// <returns></returns>
        public ValidateResult UpdateApplication(BrareTra.RALNOTEC.Models.Application toUpdate)
        {
            ValidateResult validateResult = toUpdate.Validate();
            
            // The key is added before the lookup, so even failing results identify the
            // application.
            validateResult.AddKeyIfNotExists(toUpdate.ApplicationId);

            using (_unitOfWorkFactory.New(PaRepositoryFactory.PaUnitOfWorkName))
            {
                IRepository<Models.Application> repo = _repositoryFactory.New<Models.Application>();

                Models.Application originalApp = repo.Find(toUpdate.ApplicationId);
                // A null from Find produces the "not a valid application"
                // error.
                if (originalApp == null || toUpdate.ApplicationId != originalApp.ApplicationId)
                {
                    validateResult.AddValidationError(ValidationErrorType.SaveFailed, "Application", "The Application passed in is not a valid application.");
                    return validateResult;
                }

                // Only Behaviors, ThumbnailImage and Category are copied from the input, so Name
                // and the other stored values are kept. They are copied before the validation
                // check, but Update is reached only when validation passed.
                originalApp.Behaviors = toUpdate.Behaviors;
                originalApp.ThumbnailImage = toUpdate.ThumbnailImage;
                originalApp.Category = toUpdate.Category;

                if (validateResult.ValidationSucceeded == false)
                    return validateResult;

                repo.Update(originalApp);

                validateResult.AddKeyIfNotExists(originalApp.ApplicationId);
            }

            return validateResult;
        }

        /// <summary>
        /// Gets the application.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        public Models.Application GetApplication(int id)
        {
            using (_unitOfWorkFactory.New(PaRepositoryFactory.PaUnitOfWorkName))
            {
                IRepository<Models.Application> repo = _repositoryFactory.New<Models.Application>();

                return repo.Find(id);
            }
        }

        /// <summary>
        /// Gets all applications.
        /// </summary>
        /// <returns></returns>
        public List<Models.Application> GetAllApplications()
        {
            // The procedure's list is placed in MemCache under "pravg-applications"; the create,
            // update and delete methods here clear neither this key nor "pravg-untrackedApps".
            return MemCache.GetQuarterHourCache("pravg-applications", () =>
            {
                using (_unitOfWorkFactory.New(PaRepositoryFactory.PaUnitOfWorkName))
                {                    
                    return _repositoryFactory
                        .New<Models.Application>()
                        .GetEntityListWithProcedure<Models.Application>(
                            "GetAppsWithJobCountExcludingDefault");
                }
            });
        }

        public List<Models.Application> GetIgnoredOrCustomBehaviorApps()
        {
            // A separate cache key keeps this procedure's result apart from the full application
            // list.
            return MemCache.GetQuarterHourCache("pravg-untrackedApps", () =>
            {
                using (_unitOfWorkFactory.New(PaRepositoryFactory.PaUnitOfWorkName))
                {

                    return _repositoryFactory
                        .New<Models.Application>()
                        .GetEntityListWithProcedure<Models.Application>(
                            "GetIgnoredOrCustomBehaviorApps");
                }
            });
        }

        /// <summary>
        /// Deletes the application.
        /// </summary>
        /// <param name="applicationId">The application id.</param>
        public void DeleteApplication(int applicationId)
        {
            using (_unitOfWorkFactory.New(PaRepositoryFactory.PaUnitOfWorkName))
            {
                IRepository<Models.Application> repo = _repositoryFactory.New<Models.Application>();

                // The application is loaded by id and then handed to Delete; nothing is returned
                // to the caller.
                Models.Application original = repo.Find(applicationId);
                repo.Delete(original);
            }
        }
    }
}
