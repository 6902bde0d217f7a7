namespace BrareTra.RALNOTEC.Models
{
    public enum PALimitType
    {
        TotalPages = 0,
        //black and white pages
        MonoPages,
        ColorPages,
        TotalCost,
        BaseCost
    }
}
