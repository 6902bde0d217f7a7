/*
 * Evaluates custom fields for every rule in allRules, then costing. Costing receives only the
 * rules' CreateCost actions. EvaluateAll runs both and then passes each TriggerEvent action to the
 * client.
 */
using BrareTra.RALNOTEC.Models;
using System.Collections.Generic;
using System.Linq;

namespace BrareTra.RALNOTEC.Rules
{
    class CustomRulesEvaluator : BaseEvaluator
    {
        List<Rule> allRules;
        public override void EvaluateCustomFields()
        {
            EvaluateCustomFieldsUsingAnonymousObjectInterface(allRules);
        }

        public override void EvaluateCosting(RuleProcessingMode mode = RuleProcessingMode.Full)
        {
            // The query is deferred, so the CreateCost actions are collected when the base method
            // enumerates it.
            var list = from i in allRules from j in i.Actions where j.ActionType == RuleActionType.CreateCost select j;
            EvaluateCostingAndReportingUsingAnonymousObjectInterface(allRules, list);
        }



        public override void EvaluateAll(RuleProcessingMode mode = RuleProcessingMode.Full)
        {
            EvaluateCustomFields();
            EvaluateCosting(mode);

            // Prepare event rules
            var eventRules = from a in allRules from x in a.Actions where x.ActionType == RuleActionType.TriggerEvent select x;

            foreach (var eventRule in eventRules)
            {
                // Event actions run only after fields and costing have been evaluated.
                client.ExecuteRuleAction(eventRule);
            }
        }
    }
}
