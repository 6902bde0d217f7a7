/*
 * Moves a rule within the processing order: to either end, one step, or none.
 */
namespace BrareTra.RALNOTEC.Rules
{
    public enum RuleOrderChangeType
    {
        First,
        Up,
        Down,
        Last,
        NoChange
    }
}
