/*
 * Gives each stored RuleAction a typed form: twelve extension methods, one per action class, each
 * a single call to the action's Clone with that class as its type argument. They keep no state and
 * depend on nothing but the action passed in, so they can be called in any order and any number of
 * times. A caller picks the method by the action's type, so a new action class needs a matching
 * method here.
 */
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules.ActionHandlers
{
    /// <summary>
    /// A stored action as the action class of its type, its fields carried over (RulesFactory.ToDerived).
    /// </summary>
    public static class RuleActionHandlers
    {
        /// <summary>
        /// Every method name is ToSub, then the class name without its RuleAction prefix, then
        /// Action; the other methods keep that pattern.
        /// </summary>
        public static RuleActionDisplayMessageAndCancel ToSubDisplayMessageAndCancelAction(this RuleAction action) { return action.Clone<RuleActionDisplayMessageAndCancel>(); }
        public static RuleActionDisplayMessageAndContinue ToSubDisplayMessageAndContinueAction(this RuleAction action) { return action.Clone<RuleActionDisplayMessageAndContinue>(); }
        public static RuleActionDisplayMessageAndConditionallyCancel ToSubDisplayMessageAndConditionallyCancelAction(this RuleAction action) { return action.Clone<RuleActionDisplayMessageAndConditionallyCancel>(); }
        public static RuleActionDoNotDeductFromBalance ToSubDoNotDeductFromBalanceAction(this RuleAction action) { return action.Clone<RuleActionDoNotDeductFromBalance>(); }
        public static RuleActionDoNotHold ToSubDoNotHoldAction(this RuleAction action) { return action.Clone<RuleActionDoNotHold>(); }
        public static RuleActionIgnoreAllLimits ToSubIgnoreAllLimitsAction(this RuleAction action) { return action.Clone<RuleActionIgnoreAllLimits>(); }
        public static RuleActionSendEmail ToSubSendEmailAction(this RuleAction action) { return action.Clone<RuleActionSendEmail>(); }
        public static RuleActionSetAuthType ToSubSetAuthTypeAction(this RuleAction action) { return action.Clone<RuleActionSetAuthType>(); }
        public static RuleActionSetCustomFields ToSubSetCustomFieldsAction(this RuleAction action) { return action.Clone<RuleActionSetCustomFields>(); }
        public static RuleActionSetPriceProfile ToSubSetPriceProfileAction(this RuleAction action) { return action.Clone<RuleActionSetPriceProfile>(); }
        public static RuleActionSetTrackOption ToSubSetTrackOptionAction(this RuleAction action) { return action.Clone<RuleActionSetTrackOption>(); }
        public static RuleActionStopRuleProcessing ToSubStopRuleProcessingAction(this RuleAction action) { return action.Clone<RuleActionStopRuleProcessing>(); }
    }
}
