/*
 * The job, user, printer and time facts that a rule condition can test.
 */
namespace BrareTra.RALNOTEC.Rules
{
    public enum RuleConditionType
    {
        User,
        UserProfile,
        Printer,
        PrinterProfile,
        ComputerName,
        Time,
        TotalPages,
        ColorPages,
        MonoPages,
        TotalUnits,
        ColorUnits,
        MonoUnits,
        TotalCost,
        JobDuplexed,
        JobNupValue,
        JobFrom,
        JobType,
        PrintedToFile,
        DocumentTitle,
        /// <summary>
        /// PrinterGroup jumps to 21, so the members run 0 to 18 and then 21 to 29; no member has 19
        /// or 20.
        /// </summary>
        PrinterGroup = 21,
        UserGroup,
        DriverColorMode,
        ApplicationName,
        OtherRule,
        BaseCost,
        DayOfWeek,
        Copies,
        Secure
    }
}
