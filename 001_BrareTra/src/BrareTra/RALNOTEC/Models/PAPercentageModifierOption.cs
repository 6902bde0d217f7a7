/*
 * How percentage modifiers combine: legacy, as they come, highest, lowest or added.
 */
namespace BrareTra.RALNOTEC.Models
{
    public enum PAPercentageModifierOption
    {
        Legacy = 0,
        ApplyAsWeGo,
        UseHighest,
        UseLowest,
        Add
    }
}
