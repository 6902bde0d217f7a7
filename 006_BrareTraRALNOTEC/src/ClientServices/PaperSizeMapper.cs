using AutoMapper;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.ClientServices
{
    /// <summary>
    /// Pairs the client's PricingPaperSize with the internal PaperSize record used when pricing a
    /// job.
    /// </summary>
    public class PaperSizeMapper : BaseModelMapper<PricingPaperSize, PaperSize>
    {
        /// <summary>
        /// Handle conversion back to PricingPaperSize when it comes in from the client
        /// </summary>
        public override void MapToDomain(PaperSize existingDomain, PricingPaperSize model)
        {
        }
    }
}
