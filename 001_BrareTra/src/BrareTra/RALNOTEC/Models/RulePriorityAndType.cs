/*
 * Rule priority levels numbered upward from Highest (0), and the And or Or combination of rules.
 */
using System.ComponentModel.DataAnnotations;

namespace BrareTra.RALNOTEC.Models
{
    public enum RulePriority
    {
        Highest = 0,
        Custom,
        Application,
        User,
        Printer
    }

    public enum RuleType
    {
        And = 0,
        Or
    }
}
