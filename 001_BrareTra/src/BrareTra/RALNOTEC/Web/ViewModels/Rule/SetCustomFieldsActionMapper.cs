/*
 * Maps the set-custom-fields rule action to and from the shared action view model through the
 * generic action mapper base, with a custom field service exposed as a property.
 */
using System.Web;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Rules;
using BrareTra.RALNOTEC.Web.ViewModels.CustomField;
using BrareTra.RALNOTEC.Web.ViewModels.Rule.ActionViewModels;

namespace BrareTra.RALNOTEC.Web.ViewModels.Rule
{
    public class SetCustomFieldsActionMapper : BaseRuleActionMapper<RuleActionSetCustomFields>
    {

        public ICustomFieldService CustomFieldService { get; set; }

        /// <summary>
        /// The body is empty, so the domain action is left unchanged.
        /// </summary>
        public override void MapToDomain(RuleActionSetCustomFields existingDomain, RuleActionViewModel model)
        {

        }

        public override void MapToModel(RuleActionViewModel existingModel, RuleActionSetCustomFields domainModel)
        {            
        }


    }
}
