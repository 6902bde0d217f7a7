/*
 * Pairs the job data view edit form with the JobDataView domain model, overriding both mapping
 * directions with empty bodies.
 */
using System.Web;
using BrareTra.RALNOTEC.Common.Compatible;
using BrareTra.RALNOTEC.Common.ToRebase;
using BrareTra.RALNOTEC.Dependency;
using BrareTra.RALNOTEC.Dependency.Compatible;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.WebDataCompatibility;
using BrareTra.RALNOTEC.Web.ViewModels;
using BrareTra.RALNOTEC.Security.Compatible;
using BrareTra.RALNOTEC.Common;

namespace BrareTra.RALNOTEC.Web.ViewModels.JobDataView
{
    public class DetailMapper : BaseModelMapper<EditViewModel, Models.JobDataView>
    {
        /// <summary>
        /// Replaces the base mapping, so calling it leaves existingDomain unchanged; MapToModel
        /// likewise leaves existingModel unchanged.
        /// </summary>
        public override void MapToDomain(Models.JobDataView existingDomain, EditViewModel model)
        {
        }

        public override void MapToModel(EditViewModel existingModel, Models.JobDataView domainModel)
        {
        }
    }
}
