/*
 * Maps a composite container to its edit form and back, adding a custom date range and a company
 * choice to the shared EditContainerMapper work. The range is not stored as such. Its start is the
 * earliest StartDate among CompiledReports and its end is the latest one, converted between UTC
 * and local time with the injected DateTimePreference.
 */
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace BrareTra.RALNOTEC.Web.ViewModels.CannedReport
{
    public class EditCompositeContainerMapper:EditContainerMapper<EditCompositeContainerViewModel>
    {
        private readonly DateTimePreference dateTimePreference;
        private readonly ICompanyService companyService;

        public EditCompositeContainerMapper(DateTimePreference dateTimePreference, ICompanyService companyService)
        {
            this.dateTimePreference = dateTimePreference;
            this.companyService = companyService;
        }

        public override void MapToModel(EditCompositeContainerViewModel existingModel, CannedReportContainer domainModel)
        {
            base.MapToModel(existingModel, domainModel);
            //To get the time for the first of last row in proper UTC
            //We use the first and last date time 
            existingModel.CustomRangeEnd = dateTimePreference.ToLocal(domainModel.CompiledReports.OrderBy(x => x.TimeRange.StartDate).Last().TimeRange.StartDate);
            existingModel.CustomRangeStart = dateTimePreference.ToLocal(domainModel.CompiledReports.OrderBy(x => x.TimeRange.StartDate).First().TimeRange.StartDate);

            existingModel.CompanyId = domainModel.Company.Id;
            // Fills the selector with every company the service returns, while CompanyId holds the
            // company currently set on the container.
            existingModel.Company = companyService.GetWithUsersChangedInfoAlso().ToSelectList(w=>w.Id,w=>w.Name).Select((w, index) => new SelectListItem
                                                    {
                                                        Value = w.Value,
                                                        Text = w.Text,
                                                        Selected=w.Selected

                                                    }).ToList();
        }
        public override void MapToDomain(CannedReportContainer existingDomain, EditCompositeContainerViewModel model)
        {

            // Writes to the latest and earliest reports before the base mapping runs. With a
            // single report, the next line overwrites this one, so that report ends up with the
            // custom start.
            existingDomain.CompiledReports.OrderBy(x => x.TimeRange.StartDate).Last().TimeRange.StartDate = dateTimePreference.ToUTC(model.CustomRangeEnd);
            existingDomain.CompiledReports.OrderBy(x => x.TimeRange.StartDate).First().TimeRange.StartDate = dateTimePreference.ToUTC(model.CustomRangeStart);
            
            base.MapToDomain(existingDomain, model);
        }

    }


}
