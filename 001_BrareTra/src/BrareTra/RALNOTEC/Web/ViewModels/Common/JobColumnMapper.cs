/*
 * Ties BaseModelMapper to JobColumnViewModel and Models.JobColumn, declaring nothing of its own,
 * so all its behaviour is inherited.
 */
using BrareTra.RALNOTEC.Common;
using System.Web;
using BrareTra.RALNOTEC.Web.ViewModels.JobReport;

namespace BrareTra.RALNOTEC.Web.ViewModels.Common
{
    public class JobColumnMapper : BaseModelMapper<JobColumnViewModel, Models.JobColumn>
    {
    }
}
