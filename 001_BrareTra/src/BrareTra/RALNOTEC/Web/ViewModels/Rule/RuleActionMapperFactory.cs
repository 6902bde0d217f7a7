/*
 * Looks up a mapper type for a rule action type in a dictionary that the static constructor fills
 * once. It then creates a new instance of that type by reflection on every call.
 */
using BrareTra.RALNOTEC.Rules;
using System;
using System.Collections.Generic;
using System.Web;

namespace BrareTra.RALNOTEC.Web.ViewModels.Rule
{
    public abstract class RuleActionMapperFactory
    {
        /// <summary>
        /// Each listed mapper class declares no constructor, so it has the public parameterless one
        /// that Activator.CreateInstance needs.
        /// </summary>
        private static readonly Dictionary<RuleActionType, Type> _actionToModelMap;

        static RuleActionMapperFactory()
        {
            _actionToModelMap = new Dictionary<RuleActionType, Type>();

            _actionToModelMap[RuleActionType.DoNotDeductFromBalance] = typeof(DoNotDeductFromBalanceActionMapper);
            _actionToModelMap[RuleActionType.IgnoreAllLimits] = typeof(IgnoreAllLimitsActionMapper);
            _actionToModelMap[RuleActionType.DoNotHold] = typeof(DoNotHoldActionMapper);
            _actionToModelMap[RuleActionType.DisplayMessageAndContinue] = typeof(DisplayMessageAndContinueActionMapper);
            _actionToModelMap[RuleActionType.DisplayMessageAndConditionallyCancel] = typeof(DisplayMessageAndConditionallyCancelActionMapper);
            _actionToModelMap[RuleActionType.DisplayMessageAndCancel] = typeof(DisplayMessageAndCancelActionMapper);
            _actionToModelMap[RuleActionType.SendEmail] = typeof(SendEmailActionMapper);
            _actionToModelMap[RuleActionType.SetAuthType] = typeof(SetAuthTypeActionMapper);
        }

        /// <summary>
        /// Returns object, so callers must cast the result to the matching mapper. A RuleActionType
        /// value without an entry here yields null rather than an exception.
        /// </summary>
        public static object GetActionMapper(RuleActionType type)
        {
            if (!_actionToModelMap.ContainsKey(type))
                return null;

            // Each call builds a fresh mapper, so no instance is shared between callers.
            return Activator.CreateInstance(_actionToModelMap[type]);
        }
    }
}
