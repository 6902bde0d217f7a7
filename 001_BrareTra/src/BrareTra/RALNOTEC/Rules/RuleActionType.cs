/*
 * The actions a rule can take on a job. The members have implicit values 0 to 12, so each member's
 * position fixes its number.
 */
namespace BrareTra.RALNOTEC.Rules
{
    public enum RuleActionType
    {
        SetTrackOption,
        SetAuthType,
        DisplayMessageAndCancel,
        DisplayMessageAndConditionallyCancel,
        DisplayMessageAndContinue,
        SendEmail,
        DoNotDeductFromBalance,
        SetPriceProfile,
        SetCustomFields,
        IgnoreAllLimits,
        StopRuleProcessing,
        DoNotHold,
        Pass
    }
}
