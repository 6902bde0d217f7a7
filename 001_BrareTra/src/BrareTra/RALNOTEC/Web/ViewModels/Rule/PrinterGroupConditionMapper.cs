/*
 * Maps a printer-group condition by id. When it builds the view model, it loads the group through
 * GroupService to show its name and creation time.
 */
using Newtonsoft.Json;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Rules;

namespace BrareTra.RALNOTEC.Web.ViewModels.Rule
{
    public class PrinterGroupConditionMapper : CustomRuleConditionMapper<RuleConditionPrinterGroup>
    {
        public IGroupService GroupService { get; set; }

        public override void MapToDomain(RuleConditionPrinterGroup existingDomain, RuleConditionViewModel model)
        {
            base.MapToDomain(existingDomain, model);
            // A missing group id is stored as 0.
            existingDomain.GroupId = model.GroupId.GetValueOrDefault();
        }

        public override void MapToModel(RuleConditionViewModel existingModel, RuleConditionPrinterGroup domainModel)
        {
            base.MapToModel(existingModel, domainModel);
            existingModel.GroupId = domainModel.GroupId;
            // GroupService must be assigned before this call. A null result from Get makes the
            // Name read throw.
            var group = GroupService.Get(domainModel.GroupId);
            existingModel.GroupName = group.Name;
            existingModel.CreatedAt = group.CreatedAt;
        }
    }
}
