namespace BrareTra.RALNOTEC.Models
{
    public enum PAModifierOption
    {
        UnitCost = 0,
        UnitPercentage,
        AddedCost,
        AddedPercentage
    }
}
