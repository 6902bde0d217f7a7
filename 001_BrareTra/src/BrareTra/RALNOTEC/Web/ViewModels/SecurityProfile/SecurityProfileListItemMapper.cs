/*
 * Pairs each security-profile list item with the domain profile of the same Id and hands each pair
 * to the single-item MapToModel, which calls the base mapper only when the domain profile is not
 * null.
 */
using System.Collections.Generic;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.SecurityProfile
{
    public class SecurityProfileListItemMapper : BaseModelMapper<SecurityProfileListItemViewModel, Models.SecurityProfile>
    {
        public void MapToModel(List<SecurityProfileListItemViewModel> viewModelList, List<Models.SecurityProfile> domainModelList)
        {
            foreach (SecurityProfileListItemViewModel viewModel in viewModelList)
            {
                // Find returns the first profile with that Id, or null when none matches, so
                // unmatched items are skipped and later duplicates are never used.
                Models.SecurityProfile domainModel = domainModelList.Find(t => t.Id == viewModel.Id);

                if (domainModel != null)
                {
                    this.MapToModel(viewModel, domainModel);
                }
            }
        }

        public override void MapToModel(SecurityProfileListItemViewModel existingModel, Models.SecurityProfile domainModel)
        {
            if (domainModel != null)
            {
                base.MapToModel(existingModel, domainModel);
            }
        }
    }
}
