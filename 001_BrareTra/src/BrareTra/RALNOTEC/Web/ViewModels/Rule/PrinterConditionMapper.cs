/*
 * Maps a printer condition by id. When it builds the view model, it also looks up the printer
 * through PrinterService to fill in its display name and creation time.
 */
using Newtonsoft.Json;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Rules;

namespace BrareTra.RALNOTEC.Web.ViewModels.Rule
{
    public class PrinterConditionMapper : CustomRuleConditionMapper<RuleConditionPrinter>
    {
        public IPrinterService PrinterService { get; set; }

        public override void MapToDomain(RuleConditionPrinter existingDomain, RuleConditionViewModel model)
        {
            base.MapToDomain(existingDomain, model);

            existingDomain.PrinterId = model.PrinterId.GetValueOrDefault();
        }

        public override void MapToModel(RuleConditionViewModel existingModel, RuleConditionPrinter domainModel)
        {

            base.MapToModel(existingModel, domainModel);

            existingModel.PrinterId = domainModel.PrinterId;

            // PrinterService must be assigned before MapToModel is called. If GetPrinterById
            // returns null for this id, reading CreatedAt throws.
            var printer = PrinterService.GetPrinterById(domainModel.PrinterId);
            existingModel.PrinterName = PrinterService.GetPrinterDisplayName(printer);
            existingModel.CreatedAt = printer.CreatedAt;
        }
    }
}
