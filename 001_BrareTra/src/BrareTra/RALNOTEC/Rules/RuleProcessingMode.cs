/*
 * How far rule processing goes; Full is the default for ProcessRulesForJob.
 */
namespace BrareTra.RALNOTEC.Rules
{
    public enum RuleProcessingMode
    {
        Full,
        BasicOnly,
        BasicAnalysis
    }
}
