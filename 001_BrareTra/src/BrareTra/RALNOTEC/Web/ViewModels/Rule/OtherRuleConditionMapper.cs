/*
 * Maps a condition that refers to another rule by id, and builds its display text from that rule's
 * name. The name is looked up through RuleService, which must be assigned before the display text
 * is built.
 */
using System;
using BrareTra.RALNOTEC.Globalization;
using BrareTra.RALNOTEC.Rules;

namespace BrareTra.RALNOTEC.Web.ViewModels.Rule
{
    public class OtherRuleConditionMapper : CustomRuleConditionMapper<RuleConditionOtherRule>
    {
        public IRuleService RuleService { get; set; }

        public override void MapToDomain(RuleConditionOtherRule existingDomain, RuleConditionViewModel model)
        {
            base.MapToDomain(existingDomain, model);
            // A missing rule id is stored as 0.
            existingDomain.RuleId = model.OtherRuleId.GetValueOrDefault();
        }

        public override void MapToModel(RuleConditionViewModel existingModel, RuleConditionOtherRule domainModel)
        {
            base.MapToModel(existingModel, domainModel);
            existingModel.OtherRuleId = domainModel.RuleId;
        }

        /// <summary>
        /// valueOne must hold the other rule's id as text. If the conversion or the lookup fails,
        /// or Get returns null so that reading Name throws, control moves to the catch.
        /// </summary>
        protected override void CreateConditionDisplayText(RuleConditionViewModel existingModel, string valueOne, string valueTwo = "")
        {
            try
            {
                var rule = RuleService.Get(Convert.ToInt32(valueOne));

                existingModel.ConditionDisplayText = string.Format(base.GetConditionDisplayText(existingModel.OperatorType).DisplayText, rule.Name);
            }catch
            {
                // The fallback fills the same operator template with "none", so the condition
                // still gets readable text.
                existingModel.ConditionDisplayText = string.Format(base.GetConditionDisplayText(existingModel.OperatorType).DisplayText, "none");
            }
        }
    }
}
