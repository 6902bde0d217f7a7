/*
 * Binds the job data view create form to the JobDataView domain model; it declares no members, so
 * every mapping it performs is inherited from BaseModelMapper unchanged.
 */
using System.Web;
using BrareTra.RALNOTEC.Common.Compatible;
using BrareTra.RALNOTEC.Dependency;
using BrareTra.RALNOTEC.Dependency.Compatible;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Security.Compatible;
using BrareTra.RALNOTEC.Web.Tasks.Compatible;
using BrareTra.RALNOTEC.Web.ViewModels;
using BrareTra.RALNOTEC.WebDataCompatibility;
using BrareTra.Web.Infrastructure;
using BrareTra.RALNOTEC.Common;

namespace BrareTra.RALNOTEC.Web.ViewModels.JobDataView
{
    public class CreateMapper : BaseModelMapper<CreateViewModel, Models.JobDataView>
    {
    }
}
