namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// The period a user profile's unused allowance rolls over in (UserProfile.RolloverPeriod),
    /// counted as the allowance reset's repeat types are.
    /// </summary>
    public enum PABudgetPeriodType
    {
        Monthly = PADateTimeRepeatType.Monthly
    }
}
