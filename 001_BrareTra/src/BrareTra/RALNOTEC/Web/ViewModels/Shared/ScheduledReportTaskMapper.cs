/*
 * Maps the task part of a scheduled report between its view model and a ScheduledReportBuildTask.
 * Each direction calls the base mapper first. It then copies the report id and type, the scheduled
 * report id, the email flag, and the example email image with its filename and file type. Going to
 * the domain, the image is converted from its view model form using the file type; going back, it
 * is assigned as it is.
 */
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Reporting;
using BrareTra.RALNOTEC.Web.ViewModels.ImportExport;

namespace BrareTra.RALNOTEC.Web.ViewModels.Shared
{
    public class ScheduledReportTaskMapper : BaseModelMapper<ScheduledReportViewModel, ScheduledReportBuildTask>
    {
        #region Public Methods

        #endregion

        #region Public Overrides

        public override void MapToDomain(ScheduledReportBuildTask existingDomain, ScheduledReportViewModel model)
        {
            base.MapToDomain(existingDomain, model);

            existingDomain.EmailExampleFilename = model.EmailExampleFilename;
            existingDomain.EmailExampleFileType = model.EmailExampleFileType;
            existingDomain.ReportId = model.ReportId;
            existingDomain.ReportType = model.ReportType;
            // The view model calls this id ScheduledReportTaskId, while the domain calls it
            // ScheduledReportId.
            existingDomain.ScheduledReportId = model.ScheduledReportTaskId;
            existingDomain.SendEmailMessage = model.EmailEnabled;
            
            // This writes to the incoming view model, not the domain, so the model always leaves
            // this method with a non-null Destination.
            if (model.Destination == null)
            {
                model.Destination = new EmailDestinationViewModel();
            }

            if (model.EmailExample != null)
            {
                existingDomain.EmailExample = ExportImage.FromImage(model.EmailExample, model.EmailExampleFileType);
            }
            else
            {
                // A missing example clears any image already on the domain object instead of
                // keeping it.
                existingDomain.EmailExample = null;
            }
        }

        public override void MapToModel(ScheduledReportViewModel existingModel, ScheduledReportBuildTask domainModel)
        {
            base.MapToModel(existingModel, domainModel);

            existingModel.ReportId = domainModel.ReportId;
            existingModel.ReportType = domainModel.ReportType;
            existingModel.ScheduledReportTaskId = domainModel.ScheduledReportId;
            existingModel.EmailExample = domainModel.EmailExample;
            existingModel.EmailExampleFilename = domainModel.EmailExampleFilename;
            existingModel.EmailExampleFileType = domainModel.EmailExampleFileType;
            existingModel.EmailEnabled = domainModel.SendEmailMessage;
        }

        #endregion
    }
}
