namespace BrareTra.RALNOTEC.Models
{
    //what to base the cost for paper on
    public enum PAPriceOption
    {
        //by page
        ByPage = 0,
        //square feet
        BySquareFoot,
        //square metres
        BySquareMetre,
        // paper size
        PaperSize,
        /// <summary>
        /// These were appended after PaperSize, so the existing values stay where they were.
        /// </summary>
        BySquareInch,
        ByLinearFoot,
        // set on the job itself (JobCostDrivers)
        Overridden,
        // each page set's own per-page costs
        PerPageByPageSet,
        // a fixed amount for the job, no per-page cost
        JBFixedAmount
    }
}
