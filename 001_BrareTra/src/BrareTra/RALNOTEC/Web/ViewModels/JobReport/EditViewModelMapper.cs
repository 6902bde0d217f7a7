/*
 * Maps between the report edit view model and JobCustomReport. A static constructor registers both
 * directions with SafeMapper once for the type. The instance constructor keeps the report service
 * and date-time preference it is given, and both mapping overrides have empty bodies.
 */
using System.Web.Mvc;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Reporting;

namespace BrareTra.RALNOTEC.Web.ViewModels.JobReport
{
    public class EditViewModelMapper : BaseModelMapper<EditViewModel, JobCustomReport>
    {
        private readonly IJobCustomReportService _jobColumnService;
        private readonly DateTimePreference _dateTimePreference;

        static EditViewModelMapper()
        {
            // When mapping from view model to report, the total-on and page-break members are
            // marked ignored, so this map is not set up to fill them.
            SafeMapper.CreateMap<EditViewModel, JobCustomReport>()
                .ForMember(dst => dst.TotalOnColumns, opt => opt.Ignore())
                .ForMember(dst => dst.TotalOnColumnOne, opt => opt.Ignore())
                .ForMember(dst => dst.TotalOnColumnTwo, opt => opt.Ignore())
                .ForMember(dst => dst.PageBreakOnColumnOne, opt => opt.Ignore())
                .ForMember(dst => dst.PageBreakOnColumnTwo, opt => opt.Ignore());

            // The reverse direction marks only TotalOnColumns as ignored.
            SafeMapper.CreateMap<JobCustomReport, EditViewModel>()
                .ForMember(dst => dst.TotalOnColumns, opt => opt.Ignore());
        }

        public EditViewModelMapper(IJobCustomReportService jobColumnService, DateTimePreference dateTimePreference)
        {
            _jobColumnService = jobColumnService;
            _dateTimePreference = dateTimePreference;
        }

        /// <summary>
        /// Empty body: neither existingModel nor domainModel is changed here.
        /// </summary>
        public override void MapToModel(EditViewModel existingModel, JobCustomReport domainModel)
        {
        }

        public override void MapToDomain(JobCustomReport existingDomain, EditViewModel model)
        {
        }
    }
}
