namespace BrareTra.RALNOTEC.Models
{
    public enum PAModifierOption
    {
        UnitCost = 0,
        UnitPercentage,
        AddedCost,
        AddedPercentage,
        // where a company's toner coverage and passes come from: each device's own, or the company's fixed value
        PerCopier,
        Fixed
    }
}
