/*
 * Links LogicalPrinterViewModel to the LogicalPrinter domain type by overriding the two
 * BaseModelMapper hooks, each of which receives the existing target object first.
 */
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.Printer
{
    public class LogicalPrinterMapper : BrareTra.RALNOTEC.Common.BaseModelMapper<LogicalPrinterViewModel, LogicalPrinter>
    {
        public override void MapToDomain(LogicalPrinter existingDomain, LogicalPrinterViewModel model)
        {
           
        }

        public override void MapToModel(LogicalPrinterViewModel existingModel, LogicalPrinter domainModel)
        {
        }
    }
}
