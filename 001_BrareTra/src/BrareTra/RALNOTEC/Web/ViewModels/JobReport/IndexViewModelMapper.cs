/*
 * Registers SafeMapper maps both ways between JobCustomReport and its index item view model, once
 * when the type is first used and with no members ignored; the instance constructor adds nothing.
 */
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.JobReport
{
    public class IndexViewModelMapper : BaseModelMapper<JobReportIndexItemViewModel, JobCustomReport>
    {
        static IndexViewModelMapper()
        {
            SafeMapper.CreateMap<JobReportIndexItemViewModel, JobCustomReport>();
            SafeMapper.CreateMap<JobCustomReport, JobReportIndexItemViewModel>();
        }

        public IndexViewModelMapper()
        {
        }
    }
}
