/*
 * Manages a user's report dashboard: a fixed list of report templates, lookup of a stored
 * template, and create, read, update and delete of the DashboardComponent rows kept per user id.
 * GetDashboard first seeds a user who has no components with copies of the default layout through
 * SetDefaultDashboard, then returns up to 100 of that user's rows. AddComponent and
 * UpdateComponent copy fields onto an entity and report any exception as an error on the returned
 * ValidateResult, while RemoveComponent and SetDefaultDashboard rethrow failures wrapped in
 * BrareTraException. All data access goes through Repository and PickListRepository from
 * BaseService.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Validation;
using BrareTra.Common.DataLayer;
using BrareTra.Common.Exceptions;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Reporting
{
    public class DashboardService : BaseService, IDashboardService
    {
        public DashboardService() { }

        public DashboardService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory)
            : base(unitOfWorkFactory, repositoryFactory) { }

        /// <summary>
        /// Builds a new list of four hard-coded templates on every call without reading the store,
        /// so a caller may change the returned list freely; the order of the Add calls is the order
        /// returned.
        /// </summary>
        public List<ReportTemplate> GetTemplates()
        {
            List<ReportTemplate> templates = new List<ReportTemplate>();

            ReportTemplate temp = new ReportTemplate
            {
                Name = "Storage Growth",
                Description = "Storage Growth",
                ResourceName = "BrareTra.PA7.Reporting.StorageGrowthReport.trdp"
            };
            templates.Add(temp);

            temp = new ReportTemplate
            {
                Name = "Total Cost",
                Description = "Alternate Cost Report",
                ResourceName = "BrareTra.PA7.Reporting.AlternateCostReport.trdp"
            };
            templates.Add(temp);

            temp = new ReportTemplate
            {
                Name = "Volume Grown",
                Description = "Volume Grown",
                ResourceName = "BrareTra.PA7.Reporting.VolumeGrown.trdp"
            };
            templates.Add(temp);

            temp = new ReportTemplate
            {
                Name = "Floor Plan",
                Description = "Floor Plan Report",
                ResourceName = "BrareTra.PA7.Reporting.FloorPlanReport.trdp"
            };
            templates.Add(temp);

            return templates;
        }

        /// <summary>
        /// Unlike GetTemplates, this reads the template from PickListRepository by its resource
        /// name.
        /// </summary>
        public ReportTemplate GetTemplate(string resourceName)
        {
            return PickListRepository.GetReportTemplate(resourceName);
        }

        /// <summary>
        /// For a user with zero components, SetDefaultDashboard runs first and copies the default
        /// layout under this user id, so the read below returns those copies instead of an empty
        /// list; a user with at least one component gets the stored rows as they are.
        /// </summary>
        public List<DashboardComponent> GetDashboard(int userId)
        {
            if (PickListRepository.GetDashboardCount(userId) == 0)
            {
                SetDefaultDashboard(userId);
            }

            // This query filters by userId and keeps the limit of 100.
            return Repository.GetEnumerable<DashboardComponent>(c => c.UserId == userId, 100);
        }

        public DashboardComponent GetComponent(int id)
        {
            return Repository.Get<DashboardComponent>(id);
        }

        /// <summary>
        /// Returns its argument unchanged, so text passed through it reaches AddError as given.
        /// </summary>
        private string GetMessage(string m)
        {
            return m;
        }

        /// <summary>
        /// Copies only the editable fields onto a new entity, so any ID on toCreate is ignored, and
        /// result.ID is read from dbModel after Create receives it by ref. An exception is not
        /// thrown on; it is recorded with ServiceError and result.ID is left unset.
        /// </summary>
        public ValidateResult AddComponent(DashboardComponent toCreate)
        {
            var result = new ValidateResult();
            result.ForType = typeof(DashboardComponent);
            result.ErrorType = ValidationErrorType.None;

            try
            {
                DashboardComponent dbModel = new DashboardComponent();
                dbModel.ComponentRatio = toCreate.ComponentRatio;
                dbModel.IsVisible = toCreate.IsVisible;
                dbModel.Options = toCreate.Options;
                dbModel.Position = toCreate.Position;
                dbModel.ResourceName = toCreate.ResourceName;
                dbModel.UserId = toCreate.UserId;
                Repository.Create<DashboardComponent>(ref dbModel);

                result.ID = dbModel.ID;
            }
            catch (Exception ex)
            {
                result.AddError(ex, "DashboardComponent", eqf.pni, ValidationErrorType.ServiceError);
            }

            return result;
        }

        public ValidateResult UpdateComponent(DashboardComponent toUpdate)
        {
            var result = new ValidateResult();
            result.ForType = typeof(DashboardComponent);
            result.ErrorType = ValidationErrorType.None;

            try
            {
                // Fields are copied onto the row loaded by ID rather than saving toUpdate itself.
                DashboardComponent dbModel = Repository.Get<DashboardComponent>(toUpdate.ID);
                if (dbModel != null)
                {
                    dbModel.ComponentRatio = toUpdate.ComponentRatio;
                    dbModel.IsVisible = toUpdate.IsVisible;
                    dbModel.Options = toUpdate.Options;
                    dbModel.Position = toUpdate.Position;
                    dbModel.ResourceName = toUpdate.ResourceName;
                    dbModel.UserId = toUpdate.UserId;
                    Repository.Update<DashboardComponent>(ref dbModel);
                }
                else
                {
                    // A missing row is recorded as an InvalidRecordException with
                    // PropertyValueInvalidFormat instead of being thrown, and nothing is written.
                    result.AddError(new InvalidRecordException(typeof(DashboardComponent), "ID", toUpdate.ID), "DashboardComponent", GetMessage(ezp.pni), ValidationErrorType.PropertyValueInvalidFormat);
                }

                // Set whether or not the row was found, so a failed lookup still returns the
                // requested ID.
                result.ID = toUpdate.ID;
            }
            catch (Exception ex)
            {
                result.AddError(ex, GetMessage(eyn.pni), ezp.pni, ValidationErrorType.ServiceError);
            }

            return result;
        }

        /// <summary>
        /// Unlike Add and Update, failures here are thrown, wrapped in BrareTraException naming
        /// Report.DeleteComponent.
        /// </summary>
        public void RemoveComponent(int toDelete)
        {
            try
            {
                Repository.Delete<DashboardComponent>(toDelete);
            }
            catch (Exception ex)
            { throw new BrareTraException(new BrareTraExceptionContext { FunctionName = "Report.DeleteComponent" }, ex); }
        }

        /// <summary>
        /// ResetDashboard runs before the defaults are read and copied; each default row becomes a
        /// new component with UserId replaced by the target user, so three default rows give the
        /// user three components. Any exception, even after some rows were created, is rethrown as
        /// BrareTraException.
        /// </summary>
        public void SetDefaultDashboard(int userId)
        {
            try
            {
                PickListRepository.ResetDashboard(userId);

                var rs = PickListRepository.GetDefaultDashboard();
                foreach (var t in rs)
                {
                    Repository.Create<DashboardComponent>(new DashboardComponent
                    {
                        ComponentRatio = t.ComponentRatio,
                        IsVisible = t.IsVisible,
                        Options = t.Options,
                        Position = t.Position,
                        ResourceName = t.ResourceName,
                        UserId = userId
                    });
                }
            }
            catch (Exception ex)
            { throw new BrareTraException(new BrareTraExceptionContext { FunctionName = "Report.SetDefaultDashboard" }, ex); }
        }

    }
}
