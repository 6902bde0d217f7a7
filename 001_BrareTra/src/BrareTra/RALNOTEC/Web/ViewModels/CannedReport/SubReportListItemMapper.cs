/*
 * Turns a canned report into a flat list-item view model for display. Only the domain-to-view
 * direction copies anything, so a posted list item never changes the canned report.
 */
using BrareTra.RALNOTEC.Binder;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.CannedReport
{
    public class SubReportListItemMapper : BaseModelMapper<SubReportListItemViewModel, Models.CannedReport>
    {
        public override void MapToModel(SubReportListItemViewModel existingModel, Models.CannedReport domainModel)
        {
            existingModel.Name = domainModel.Name;
            // The view model's TemplateName is filled from the domain's ReportTemplateName, so
            // renaming either property must keep this pairing.
            existingModel.TemplateName = domainModel.ReportTemplateName;
            existingModel.ReportId = domainModel.ReportId;
            existingModel.MustReviewBeforeRun = domainModel.MustReviewBeforeRun;
        }

        public override void MapToDomain(Models.CannedReport existingDomain, SubReportListItemViewModel model)
        {
        }
    }

    public class SubReportTemplateListItemViewModel
    {
        public string Name { get; set; }
        /// <summary>
        /// Setting either Id or ReportTemplateResourceName changes both, because the latter stores
        /// no value of its own.
        /// </summary>
        public string Id { get; set; }
        // The template list map's name of the template's resource (Id).
        public string ReportTemplateResourceName { get { return Id; } set { Id = value; } }
    }

    public class SubReportListItemViewModel
    {
        public string Name { get; set; }
        public string TemplateName { get; set; }
        public int ReportId { get; set; }
        public bool MustReviewBeforeRun { get; set; }
    }
}
