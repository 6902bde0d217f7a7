/*
 * Moves a boolean parameter's value between view model and domain object. A posted value is
 * accepted only when the domain parameter is overridden or overridable.
 */
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Reporting;
using BrareTra.RALNOTEC.WebResources.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.Shared
{
    public class ParameterBoolMapper : BaseParameterMapper<ParameterBoolViewModel, ParameterBool>
    {
        public override void MapToDomain(ParameterBool existingDomain, ParameterBoolViewModel model)
        {
            // For example, with IsOverridden and IsOverridable both false, a posted true leaves a
            // stored false unchanged.
            var value = existingDomain.IsOverridden || existingDomain.IsOverridable ? model.Value : existingDomain.Value;
            existingDomain.Value = value;
        }

        public override void MapToModel(ParameterBoolViewModel existingModel, ParameterBool domainModel)
        {
            existingModel.Value = domainModel.Value;
        }
    }
}
