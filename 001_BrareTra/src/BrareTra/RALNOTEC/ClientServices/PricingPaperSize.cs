namespace BrareTra.RALNOTEC.ClientServices
{
    /// <summary>
    /// A paper size priced for the job, as ProcessJobResult.PaperSizes lists them; no caller reads
    /// its members.
    /// </summary>
    public class PricingPaperSize
    {
    }
}
