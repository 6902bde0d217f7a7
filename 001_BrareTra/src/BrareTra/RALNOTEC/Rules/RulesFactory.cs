using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Rules.ActionHandlers;
using BrareTra.RALNOTEC.Rules.ConditionHandlers;
using System.Collections.Generic;
using System.Linq;
using System.Web;
// the stored action types by the name ToDerived reads
using ActionTypes = BrareTra.RALNOTEC.Rules.RuleActionType;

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
        public static RuleCondition ToDerived(this RuleCondition ruleToConvert)
        {
            // Stays null when the stored type code matches no case below, so callers receive
            // null rather than an exception for an unrecognized condition.
            RuleCondition retVal = null;

            if (ruleToConvert is RuleCondition)
            {
                // The stored ConditionType is cast straight to the enum; a number with no named
                // member is not rejected here and simply falls through every case, leaving the
                // result null.
                switch ((ConditionTypes)(ruleToConvert as RuleCondition).ConditionType)
                {
                    case ConditionTypes.applicationName:
                        retVal = ruleToConvert.ToSubApplicationNameCondition();
                        break;

                    case ConditionTypes.basecost:
                        retVal = ruleToConvert.ToSubBaseCostCondition();
                        break;

                    case ConditionTypes.colorpages:
                        retVal = ruleToConvert.ToSubColorPagesCondition();
                        break;

                    case ConditionTypes.colorunits:
                        retVal = ruleToConvert.ToSubColorUnitsCondition();
                        break;

                    case ConditionTypes.computername:
                        retVal = ruleToConvert.ToSubComputerNameCondition();
                        break;

                    case ConditionTypes.copies:
                        retVal = ruleToConvert.ToSubCopiesCondition();
                        break;

                    case ConditionTypes.dayofweek:
                        retVal = ruleToConvert.ToSubDayOfWeekCondition();
                        break;

                    case ConditionTypes.documenttitle:
                        retVal = ruleToConvert.ToSubDocumentTitleCondition();
                        break;

                    case ConditionTypes.drivercolormode:
                        retVal = ruleToConvert.ToSubDriverColorModeCondition();
                        break;

                    case ConditionTypes.jobduplexed:
                        retVal = ruleToConvert.ToSubJobDuplexedCondition();
                        break;

                    case ConditionTypes.jobfrom:
                        retVal = ruleToConvert.ToSubJobFromCondition();
                        break;

                    case ConditionTypes.jobnupvalue:
                        retVal = ruleToConvert.ToSubJobNupValueCondition();
                        break;

                    case ConditionTypes.jobtype:
                        retVal = ruleToConvert.ToSubJobTypeCondition();
                        break;

                    case ConditionTypes.monopages:
                        retVal = ruleToConvert.ToSubMonoPagesCondition();
                        break;

                    case ConditionTypes.monounits:
                        retVal = ruleToConvert.ToSubMonoUnitsCondition();
                        break;

                    // An otherRule condition refers to another rule, which is why deleting a
                    // referenced rule is refused elsewhere with DeleteErrorReferencedInOtherRule.
                    case ConditionTypes.otherRule:
                        retVal = ruleToConvert.ToSubOtherRuleCondition();
                        break;

                    case ConditionTypes.printedtofile:
                        retVal = ruleToConvert.ToSubPrintedToFileCondition();
                        break;

                    case ConditionTypes.printer:
                        retVal = ruleToConvert.ToSubPrinterCondition();
                        break;

                    case ConditionTypes.printergroup:
                        retVal = ruleToConvert.ToSubPrinterGroupCondition();
                        break;

                    case ConditionTypes.printerprofile:
                        retVal = ruleToConvert.ToSubPrinterProfileCondition();
                        break;

                    case ConditionTypes.secure:
                        retVal = ruleToConvert.ToSubSecureCondition();
                        break;

                    case ConditionTypes.time:
                        retVal = ruleToConvert.ToSubTimeCondition();
                        break;

                    case ConditionTypes.totalcost:
                        retVal = ruleToConvert.ToSubTotalCostCondition();
                        break;

                    case ConditionTypes.totalpages:
                        retVal = ruleToConvert.ToSubTotalPagesCondition();
                        break;

                    case ConditionTypes.totalunits:
                        retVal = ruleToConvert.ToSubTotalUnitsCondition();
                        break;

                    case ConditionTypes.user:
                        retVal = ruleToConvert.ToSubUserCondition();
                        break;

                    case ConditionTypes.userGroup:
                        retVal = ruleToConvert.ToSubUserGroupCondition();
                        break;

                    case ConditionTypes.userprofile:
                        retVal = ruleToConvert.ToSubUserProfileCondition();
                        break;
                }
            }

            return retVal;
        }

        /// <summary>
        /// The derived action class for a stored action, by its ActionType.
        /// </summary>
        public static RuleAction ToDerived(this RuleAction ruleToConvert)
        {
            RuleAction retVal = null;

            if (ruleToConvert is RuleAction)
            {
                // Same pattern as for conditions: the stored ActionType number is cast to
                // ActionTypes, and a value outside the listed cases produces a null result instead
                // of an error.
                switch ((ActionTypes)(ruleToConvert as RuleAction).ActionType)
                {
                    case ActionTypes.DisplayMessageAndCancel:
                        retVal = ruleToConvert.ToSubDisplayMessageAndCancelAction();
                        break;

                    case ActionTypes.DisplayMessageAndContinue:
                        retVal = ruleToConvert.ToSubDisplayMessageAndContinueAction();
                        break;

                    case ActionTypes.DisplayMessageAndConditionallyCancel:
                        retVal = ruleToConvert.ToSubDisplayMessageAndConditionallyCancelAction();
                        break;

                    case ActionTypes.DoNotDeductFromBalance:
                        retVal = ruleToConvert.ToSubDoNotDeductFromBalanceAction();
                        break;

                    case ActionTypes.DoNotHold:
                        retVal = ruleToConvert.ToSubDoNotHoldAction();
                        break;

                    case ActionTypes.IgnoreAllLimits:
                        retVal = ruleToConvert.ToSubIgnoreAllLimitsAction();
                        break;

                    case ActionTypes.SendEmail:
                        retVal = ruleToConvert.ToSubSendEmailAction();
                        break;

                    case ActionTypes.SetAuthType:
                        retVal = ruleToConvert.ToSubSetAuthTypeAction();
                        break;

                    case ActionTypes.SetCustomFields:
                        retVal = ruleToConvert.ToSubSetCustomFieldsAction();
                        break;

                    case ActionTypes.SetPriceProfile:
                        retVal = ruleToConvert.ToSubSetPriceProfileAction();
                        break;

                    case ActionTypes.SetTrackOption:
                        retVal = ruleToConvert.ToSubSetTrackOptionAction();
                        break;

                    // Every ActionTypes member that can be stored needs a case here, otherwise
                    // rules of that kind load as null.
                    case ActionTypes.StopRuleProcessing:
                        retVal = ruleToConvert.ToSubStopRuleProcessingAction();
                        break;

                    case ActionTypes.Pass:
                        retVal = ruleToConvert.Clone<RuleActionPass>();
                        break;
                }
            }

            return retVal;
        }
    }
}
