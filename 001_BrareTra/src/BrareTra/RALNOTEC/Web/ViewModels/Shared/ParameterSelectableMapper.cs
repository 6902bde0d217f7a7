/*
 * Moves a pick-one-of-many parameter between view model and domain object. The domain stores an
 * option object, and the view stores only that option's Value string plus a list of select items
 * built from all options. Unlike the bool and number mappers, MapToDomain applies no override
 * check.
 */
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Reporting;
using BrareTra.RALNOTEC.WebResources.Models;
using System.Linq;

namespace BrareTra.RALNOTEC.Web.ViewModels.Shared
{
    public class ParameterSelectableMapper : BaseParameterMapper<ParameterSelectableViewModel, ParameterSelectable>
    {
        public override void MapToDomain(ParameterSelectable existingDomain, ParameterSelectableViewModel model)
        {
            // FirstOrDefault yields null when no option carries the posted value, so an unknown or
            // missing selection clears the domain value.
            var option = existingDomain.SelectableValues.FirstOrDefault(x => x.Value == model.SelectedOption);
            existingDomain.Value = option;
        }

        public override void MapToModel(ParameterSelectableViewModel existingModel, ParameterSelectable domainModel)
        {
            // A null domain value gives a null SelectedOption, so no list item is marked Selected.
            existingModel.SelectedOption = domainModel.Value != null ? domainModel.Value.Value : null;
            existingModel.SelectableOptions = domainModel.SelectableValues.Select(x => new System.Web.Mvc.SelectListItem
            {
                Text = x.DisplayValue,
                Value = x.Value,
                Selected = x.Value == existingModel.SelectedOption
            }).ToList();
        }
    }
}
