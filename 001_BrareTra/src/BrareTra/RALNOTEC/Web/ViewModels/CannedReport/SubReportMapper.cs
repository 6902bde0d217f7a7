/*
 * Maps canned sub-reports and report templates to and from the view models of the sub-report forms
 * and template lists. SubReportMapper copies the sub-report id, its container id, its name and its
 * review flag. SubReportTemplateListItemMapper treats a template as a name plus a resource name.
 * Each MapToDomain writes into an existing object, and each MapToModel fills an existing model, so
 * values the mapper skips keep whatever the target already held.
 */
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;
using System.Collections.Generic;

namespace BrareTra.RALNOTEC.Web.ViewModels.CannedReport
{
    public class SubReportViewModel
    {
        public string Name { get; set; }
        public int SubReportId { get; set; }
        public int ContainerId { get; set; }
        public string ReportDocumentName { get; set; }
        public string ReportTemplateResourceName { get; set; }
        /// <summary>
        /// Neither mapper direction fills Parameters, ReportDocumentName or
        /// ReportTemplateResourceName, and Parameters stays null unless a caller sets it.
        /// </summary>
        public List<BaseReportParameterViewModel> Parameters { get; set; }
        public bool MustReviewBeforeRun { get; set; } = true;
    }

    public class SubReportMapper : BaseModelMapper<SubReportViewModel, BrareTra.RALNOTEC.Models.CannedReport>
    {
        private readonly DateTimePreference dateTimePreference;

        public SubReportMapper(DateTimePreference dateTimePreference)
        {
            this.dateTimePreference = dateTimePreference;
        }
        public override void MapToDomain(BrareTra.RALNOTEC.Models.CannedReport existingDomain, SubReportViewModel model)
        {
            existingDomain.Id = model.SubReportId;
            existingDomain.CannedReportContainerId = model.ContainerId;
            // The sub-report's name is kept in CustomActionDescription, and MapToModel reads it
            // back from that same field.
            existingDomain.CustomActionDescription = model.Name;
            existingDomain.MustReviewBeforeRun = model.MustReviewBeforeRun;
        }

        public override void MapToModel(SubReportViewModel existingModel, BrareTra.RALNOTEC.Models.CannedReport domainModel)
        {
            existingModel.SubReportId = domainModel.Id;
            existingModel.ContainerId = domainModel.CannedReportContainerId;
            existingModel.Name = domainModel.CustomActionDescription;
            existingModel.MustReviewBeforeRun = domainModel.MustReviewBeforeRun;
        }
    }
    public class SubReportTemplateListItemMapper : BaseModelMapper<SubReportTemplateListItemViewModel,BrareTra.RALNOTEC.Reporting.ReportTemplate>
    {
        public override void MapToDomain(BrareTra.RALNOTEC.Reporting.ReportTemplate existingDomain, SubReportTemplateListItemViewModel model)
        {
            existingDomain.Title = model.Name;
            existingDomain.ReportName = model.Name;
            // Mapping a list row onto a template clears any document the template held and marks
            // its format Unspecified.
            existingDomain.ReportDocument = null;
            existingDomain.ReportDocumentFormat = BrareTra.RALNOTEC.Reporting.ReportTemplateFormat.Unspecified;
            existingDomain.ResourceName = model.ReportTemplateResourceName;
        }

        public override void MapToModel(SubReportTemplateListItemViewModel existingModel, BrareTra.RALNOTEC.Reporting.ReportTemplate domainModel)
        {
            // Name is read from ReportName, not Title, so a template whose two titles differ shows
            // its ReportName in the list.
            existingModel.Name = domainModel.ReportName;
            existingModel.ReportTemplateResourceName = domainModel.ResourceName;
        }


    }
}
