/*
 * Lets a stored condition's type be handled under the names the rules factory reads, then turns
 * the condition into its typed class. ConditionTypes copies each number from RuleConditionType, so
 * casting an int between the two enums always lands on the same condition. RuleConditionHandlers
 * holds one extension method per condition class, each a single Clone call with that class as its
 * type argument. The enum and the handler list cover the same 28 conditions, so a condition added
 * to one should be added to the other.
 */
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules.ConditionHandlers
{
    /// <summary>
    /// A stored condition's type (RuleCondition.ConditionType) by the names RulesFactory.ToDerived reads; the values are
    /// RuleConditionType's.
    /// </summary>
    public enum ConditionTypes
    {
        /// <summary>
        /// Worked case: (ConditionTypes)(int)RuleConditionType.Copies is ConditionTypes.copies,
        /// because each member takes its number from the RuleConditionType member of the same
        /// condition. The spellings are read as names, so renaming a member changes which stored
        /// conditions it matches.
        /// </summary>
        applicationName = (int)RuleConditionType.ApplicationName,
        basecost = (int)RuleConditionType.BaseCost,
        colorpages = (int)RuleConditionType.ColorPages,
        colorunits = (int)RuleConditionType.ColorUnits,
        computername = (int)RuleConditionType.ComputerName,
        copies = (int)RuleConditionType.Copies,
        dayofweek = (int)RuleConditionType.DayOfWeek,
        documenttitle = (int)RuleConditionType.DocumentTitle,
        drivercolormode = (int)RuleConditionType.DriverColorMode,
        jobduplexed = (int)RuleConditionType.JobDuplexed,
        jobfrom = (int)RuleConditionType.JobFrom,
        jobnupvalue = (int)RuleConditionType.JobNupValue,
        jobtype = (int)RuleConditionType.JobType,
        monopages = (int)RuleConditionType.MonoPages,
        monounits = (int)RuleConditionType.MonoUnits,
        /// <summary>
        /// Most members are all lower case, but applicationName, otherRule, userGroup and
        /// userProfile's neighbour userGroup keep an inner capital, so a new member can't be
        /// spelled by one rule alone.
        /// </summary>
        otherRule = (int)RuleConditionType.OtherRule,
        printedtofile = (int)RuleConditionType.PrintedToFile,
        printer = (int)RuleConditionType.Printer,
        printergroup = (int)RuleConditionType.PrinterGroup,
        printerprofile = (int)RuleConditionType.PrinterProfile,
        secure = (int)RuleConditionType.Secure,
        time = (int)RuleConditionType.Time,
        totalcost = (int)RuleConditionType.TotalCost,
        totalpages = (int)RuleConditionType.TotalPages,
        totalunits = (int)RuleConditionType.TotalUnits,
        user = (int)RuleConditionType.User,
        userGroup = (int)RuleConditionType.UserGroup,
        /// <summary>
        /// The last member has no trailing comma, so a member added after it needs one put here.
        /// </summary>
        userprofile = (int)RuleConditionType.UserProfile
    }

    /// <summary>
    /// A stored condition as the condition class of its type, its fields carried over (RulesFactory.ToDerived).
    /// </summary>
    public static class RuleConditionHandlers
    {
        /// <summary>
        /// Each method is ToSub, then the class name without its RuleCondition prefix, then
        /// Condition, and returns that class from the condition's Clone.
        /// </summary>
        public static RuleConditionApplicationName ToSubApplicationNameCondition(this RuleCondition condition) { return condition.Clone<RuleConditionApplicationName>(); }
        public static RuleConditionBaseCost ToSubBaseCostCondition(this RuleCondition condition) { return condition.Clone<RuleConditionBaseCost>(); }
        public static RuleConditionColorPages ToSubColorPagesCondition(this RuleCondition condition) { return condition.Clone<RuleConditionColorPages>(); }
        public static RuleConditionColorUnits ToSubColorUnitsCondition(this RuleCondition condition) { return condition.Clone<RuleConditionColorUnits>(); }
        public static RuleConditionComputerName ToSubComputerNameCondition(this RuleCondition condition) { return condition.Clone<RuleConditionComputerName>(); }
        public static RuleConditionCopies ToSubCopiesCondition(this RuleCondition condition) { return condition.Clone<RuleConditionCopies>(); }
        public static RuleConditionDayOfWeek ToSubDayOfWeekCondition(this RuleCondition condition) { return condition.Clone<RuleConditionDayOfWeek>(); }
        public static RuleConditionDocumentTitle ToSubDocumentTitleCondition(this RuleCondition condition) { return condition.Clone<RuleConditionDocumentTitle>(); }
        public static RuleConditionDriverColorMode ToSubDriverColorModeCondition(this RuleCondition condition) { return condition.Clone<RuleConditionDriverColorMode>(); }
        public static RuleConditionJobDuplexed ToSubJobDuplexedCondition(this RuleCondition condition) { return condition.Clone<RuleConditionJobDuplexed>(); }
        public static RuleConditionJobFrom ToSubJobFromCondition(this RuleCondition condition) { return condition.Clone<RuleConditionJobFrom>(); }
        public static RuleConditionJobNupValue ToSubJobNupValueCondition(this RuleCondition condition) { return condition.Clone<RuleConditionJobNupValue>(); }
        public static RuleConditionJobType ToSubJobTypeCondition(this RuleCondition condition) { return condition.Clone<RuleConditionJobType>(); }
        public static RuleConditionMonoPages ToSubMonoPagesCondition(this RuleCondition condition) { return condition.Clone<RuleConditionMonoPages>(); }
        public static RuleConditionMonoUnits ToSubMonoUnitsCondition(this RuleCondition condition) { return condition.Clone<RuleConditionMonoUnits>(); }
        /// <summary>
        /// The other-rule condition is converted like every other one. Nothing here follows or
        /// resolves the rule it refers to.
        /// </summary>
        public static RuleConditionOtherRule ToSubOtherRuleCondition(this RuleCondition condition) { return condition.Clone<RuleConditionOtherRule>(); }
        public static RuleConditionPrintedToFile ToSubPrintedToFileCondition(this RuleCondition condition) { return condition.Clone<RuleConditionPrintedToFile>(); }
        public static RuleConditionPrinter ToSubPrinterCondition(this RuleCondition condition) { return condition.Clone<RuleConditionPrinter>(); }
        public static RuleConditionPrinterGroup ToSubPrinterGroupCondition(this RuleCondition condition) { return condition.Clone<RuleConditionPrinterGroup>(); }
        public static RuleConditionPrinterProfile ToSubPrinterProfileCondition(this RuleCondition condition) { return condition.Clone<RuleConditionPrinterProfile>(); }
        public static RuleConditionSecure ToSubSecureCondition(this RuleCondition condition) { return condition.Clone<RuleConditionSecure>(); }
        public static RuleConditionTime ToSubTimeCondition(this RuleCondition condition) { return condition.Clone<RuleConditionTime>(); }
        public static RuleConditionTotalCost ToSubTotalCostCondition(this RuleCondition condition) { return condition.Clone<RuleConditionTotalCost>(); }
        public static RuleConditionTotalPages ToSubTotalPagesCondition(this RuleCondition condition) { return condition.Clone<RuleConditionTotalPages>(); }
        public static RuleConditionTotalUnits ToSubTotalUnitsCondition(this RuleCondition condition) { return condition.Clone<RuleConditionTotalUnits>(); }
        public static RuleConditionUser ToSubUserCondition(this RuleCondition condition) { return condition.Clone<RuleConditionUser>(); }
        public static RuleConditionUserGroup ToSubUserGroupCondition(this RuleCondition condition) { return condition.Clone<RuleConditionUserGroup>(); }
        /// <summary>
        /// This list ends at the same condition as the enum above, so the two lists stay in step
        /// when read side by side.
        /// </summary>
        public static RuleConditionUserProfile ToSubUserProfileCondition(this RuleCondition condition) { return condition.Clone<RuleConditionUserProfile>(); }
    }
}
