namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// How JobCostDrivers.Calculate applies a cost modifier: added to a unit cost, as a
    /// percentage, or as an additional cost.
    /// </summary>
    public enum CostModifierType
    {
        Add = 0,
        Percentage,
        Additional
    }

    /// <summary>
    /// What an additional cost modifier is based on.
    /// </summary>
    public enum CostModifierBase
    {
        ManualOrCalculatedUnitCost = 0,
        AddedCost
    }

    /// <summary>
    /// The cost a modifier changes.
    /// </summary>
    public enum CostModifierImpact
    {
        BaseCost = 0,
        BWCost,
        ColorCost,
        FinalCost
    }
}
