using BrareTra.RALNOTEC.Models;
using System.Linq;
using System.Collections.Generic;
using System.Web;

namespace BrareTra.RALNOTEC.Rules
{
    public static partial class RulesFactory
    {
        /// <summary>
        ///  This is a little hack to convert our base rules to the rule type that we need.  Actually when translating entities to EF models, EF automatically converts Rules to RuleActions
        ///  and RuleConditions.  So, once we get them back out of the database as RuleConditions or RuleActions types, we need to convert them to the proper derived class, based on the 
        ///  RuleCondition and RuleAction types.
        /// </summary>
        /// <param name="listToConvert">The rules that need to be converted</param>
        /// <returns>The converted rules</returns>
        public static List<Rule> ToDerived(this List<Rule> listToConvert)
        {
            // Each entry is replaced in place, so the caller's list itself is changed and the
            // returned reference is the same list; an empty list comes back unchanged.
            for (int i = 0; i < listToConvert.Count; i++)
            {
                // Each rule becomes a RuleImpl; a condition or action whose type is not recognized
                // becomes null inside it.
                listToConvert[i] = ToDerived(listToConvert[i]);
            }

            // Returning the same list lets the call be chained after a query while the conversion
            // has already been applied to the original.
            return listToConvert;
        }

        /// <summary>
        ///  This is a little hack to convert our base rules to the rule type that we need.  Actually when translating entities to EF models, EF automatically converts Rules to RuleActions
        ///  and RuleConditions.  So, once we get them back out of the database as RuleConditions or RuleActions types, we need to convert them to the proper derived class, based on the 
        ///  RuleCondition and RuleAction types.
        /// </summary>
        /// <param name="ruleToConvert">The rule that needs to be converted</param>
        /// <returns>The converted rule</returns>
        public static Rule ToDerived(this Rule ruleToConvert)
        {
            // The rule itself becomes a RuleImpl that holds the derived conditions and actions.
            RuleImpl retVal = ruleToConvert.Clone<RuleImpl>();
            retVal.Conditions = ruleToConvert.Conditions.Select(c => c.ToDerived()).ToList();
            retVal.Actions = ruleToConvert.Actions.Select(a => a.ToDerived()).ToList();
            return retVal;
        }

        /// <summary>
        /// The derived condition class for a stored condition, by its ConditionType.
        /// </summary>
        public static RuleCondition ToDerived(this RuleCondition conditionToConvert)
        {
            // Stays null when the stored type code matches no case below, so callers receive
            // null rather than an exception for an unrecognized condition.
            RuleCondition retVal = null;

            {
                // The stored ConditionType is cast straight to the enum; a number with no named
                // member is not rejected here and simply falls through every case, leaving the
                // result null.
                switch ((NorlaRiaConditionType)conditionToConvert.ConditionType)
                {
                    case NorlaRiaConditionType.ApplicationName:
                        retVal = conditionToConvert.Clone<RuleConditionApplicationName>();
                        break;

                    case NorlaRiaConditionType.BaseCost:
                        retVal = conditionToConvert.Clone<RuleConditionBaseCost>();
                        break;

                    case NorlaRiaConditionType.ColorPages:
                        retVal = conditionToConvert.Clone<RuleConditionColorPages>();
                        break;

                    case NorlaRiaConditionType.ColorUnits:
                        retVal = conditionToConvert.Clone<RuleConditionColorUnits>();
                        break;

                    case NorlaRiaConditionType.ComputerName:
                        retVal = conditionToConvert.Clone<RuleConditionComputerName>();
                        break;

                    case NorlaRiaConditionType.Copies:
                        retVal = conditionToConvert.Clone<RuleConditionCopies>();
                        break;

                    case NorlaRiaConditionType.DayOfWeek:
                        retVal = conditionToConvert.Clone<RuleConditionDayOfWeek>();
                        break;

                    case NorlaRiaConditionType.DocumentTitle:
                        retVal = conditionToConvert.Clone<RuleConditionDocumentTitle>();
                        break;

                    case NorlaRiaConditionType.DriverColorMode:
                        retVal = conditionToConvert.Clone<RuleConditionDriverColorMode>();
                        break;

                    case NorlaRiaConditionType.JobDuplexed:
                        retVal = conditionToConvert.Clone<RuleConditionJobDuplexed>();
                        break;

                    case NorlaRiaConditionType.JobFrom:
                        retVal = conditionToConvert.Clone<RuleConditionJobFrom>();
                        break;

                    case NorlaRiaConditionType.JobNupValue:
                        retVal = conditionToConvert.Clone<RuleConditionJobNupValue>();
                        break;

                    case NorlaRiaConditionType.JobType:
                        retVal = conditionToConvert.Clone<RuleConditionJobType>();
                        break;

                    case NorlaRiaConditionType.MonoPages:
                        retVal = conditionToConvert.Clone<RuleConditionMonoPages>();
                        break;

                    case NorlaRiaConditionType.MonoUnits:
                        retVal = conditionToConvert.Clone<RuleConditionMonoUnits>();
                        break;

                    // An otherRule condition refers to another rule, which is why deleting a
                    // referenced rule is refused elsewhere with DeleteErrorReferencedInOtherRule.
                    case NorlaRiaConditionType.OtherRule:
                        retVal = conditionToConvert.Clone<RuleConditionOtherRule>();
                        break;

                    case NorlaRiaConditionType.PrintedToFile:
                        retVal = conditionToConvert.Clone<RuleConditionPrintedToFile>();
                        break;

                    case NorlaRiaConditionType.Printer:
                        retVal = conditionToConvert.Clone<RuleConditionPrinter>();
                        break;

                    case NorlaRiaConditionType.PrinterGroup:
                        retVal = conditionToConvert.Clone<RuleConditionPrinterGroup>();
                        break;

                    case NorlaRiaConditionType.PrinterProfile:
                        retVal = conditionToConvert.Clone<RuleConditionPrinterProfile>();
                        break;

                    case NorlaRiaConditionType.Secure:
                        retVal = conditionToConvert.Clone<RuleConditionSecure>();
                        break;

                    case NorlaRiaConditionType.Time:
                        retVal = conditionToConvert.Clone<RuleConditionTime>();
                        break;

                    case NorlaRiaConditionType.TotalCost:
                        retVal = conditionToConvert.Clone<RuleConditionTotalCost>();
                        break;

                    case NorlaRiaConditionType.TotalPages:
                        retVal = conditionToConvert.Clone<RuleConditionTotalPages>();
                        break;

                    case NorlaRiaConditionType.TotalUnits:
                        retVal = conditionToConvert.Clone<RuleConditionTotalUnits>();
                        break;

                    case NorlaRiaConditionType.User:
                        retVal = conditionToConvert.Clone<RuleConditionUser>();
                        break;

                    case NorlaRiaConditionType.UserGroup:
                        retVal = conditionToConvert.Clone<RuleConditionUserGroup>();
                        break;

                    case NorlaRiaConditionType.UserProfile:
                        retVal = conditionToConvert.Clone<RuleConditionUserProfile>();
                        break;
                }
            }

            return retVal;
        }

        /// <summary>
        /// The derived action class for a stored action, by its ActionType.
        /// </summary>
        public static RuleAction ToDerived(this RuleAction actionToConvert)
        {
            RuleAction retVal = null;

            {
                // Same pattern as for conditions: the stored ActionType number is cast to
                // NorlaRiaActionType, and a value outside the listed cases produces a null result instead
                // of an error.
                switch ((NorlaRiaActionType)actionToConvert.ActionType)
                {
                    case NorlaRiaActionType.DisplayMessageAndCancel:
                        retVal = actionToConvert.Clone<RuleActionDisplayMessageAndCancel>();
                        break;

                    case NorlaRiaActionType.DisplayMessageAndContinue:
                        retVal = actionToConvert.Clone<RuleActionDisplayMessageAndContinue>();
                        break;

                    case NorlaRiaActionType.DisplayMessageAndConditionallyCancel:
                        retVal = actionToConvert.Clone<RuleActionDisplayMessageAndConditionallyCancel>();
                        break;

                    case NorlaRiaActionType.DoNotDeductFromBalance:
                        retVal = actionToConvert.Clone<RuleActionDoNotDeductFromBalance>();
                        break;

                    case NorlaRiaActionType.DoNotHold:
                        retVal = actionToConvert.Clone<RuleActionDoNotHold>();
                        break;

                    case NorlaRiaActionType.IgnoreAllLimits:
                        retVal = actionToConvert.Clone<RuleActionIgnoreAllLimits>();
                        break;

                    case NorlaRiaActionType.SendEmail:
                        retVal = actionToConvert.Clone<RuleActionSendEmail>();
                        break;

                    case NorlaRiaActionType.SetAuthType:
                        retVal = actionToConvert.Clone<RuleActionSetAuthType>();
                        break;

                    case NorlaRiaActionType.SetCustomFields:
                        retVal = actionToConvert.Clone<RuleActionSetCustomFields>();
                        break;

                    case NorlaRiaActionType.SetPriceProfile:
                        retVal = actionToConvert.Clone<RuleActionSetPriceProfile>();
                        break;

                    case NorlaRiaActionType.SetTrackOption:
                        retVal = actionToConvert.Clone<RuleActionSetTrackOption>();
                        break;

                    // Every NorlaRiaActionType member that can be stored needs a case here, otherwise
                    // rules of that kind load as null.
                    case NorlaRiaActionType.StopRuleProcessing:
                        retVal = actionToConvert.Clone<RuleActionStopRuleProcessing>();
                        break;

                    case NorlaRiaActionType.Pass:
                        retVal = actionToConvert.Clone<RuleActionPass>();
                        break;
                }
            }

            return retVal;
        }
    }
}
