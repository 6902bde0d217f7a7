/*
 * Moves a numeric parameter between view model and domain object. Limits and the decimal flag go
 * to the view only, and the value comes back subject to the override rule.
 */
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Reporting;
using BrareTra.RALNOTEC.WebResources.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.Shared
{
    public class ParameterNumberMapper : BaseParameterMapper<ParameterNumberViewModel, ParameterNumber>
    {
        public override void MapToDomain(ParameterNumber existingDomain, ParameterNumberViewModel model)
        {
            // A posted value is used only when the parameter is overridden or overridable, and it
            // is passed through Clamp with the domain's MaxValue and MinValue; otherwise the
            // stored value stays.
            var newValue = existingDomain.IsOverridden || existingDomain.IsOverridable ? model.Value.Clamp(existingDomain.MaxValue, existingDomain.MinValue) : existingDomain.Value;
            existingDomain.Value = newValue;
        }

        public override void MapToModel(ParameterNumberViewModel existingModel, ParameterNumber domainModel)
        {
            // The limits and decimal flag are copied so the view can show them, though MapToDomain
            // never reads them back.
            existingModel.AllowDecimal = domainModel.AllowDecimal;
            existingModel.MaxValue = domainModel.MaxValue;
            existingModel.MinValue = domainModel.MinValue;
            existingModel.Value = domainModel.Value;
        }
    }
}
