namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// How a company's (or a price override's) sheets are charged: per colour and black page, a
    /// metered click, the copier's cost per page, or a lump sum for its kinds of jobs.
    /// </summary>
    public enum CostingType
    {
        ColorBlack = 0,
        Metered,
        Copy,
        LumpSumPrint,
        LumpSumScan,
        LumpSumCopy,
        LumpSumPrintScan,
        LumpSumPrintCopy,
        LumpSumPrintCopyScan
    }
}
