/*
 * Base mapper for rule actions: it copies the shared action fields between a rule action domain
 * object and its view model. These are the API server id, the destination, the destination return
 * value and the workflow id. It also offers subclasses a helper that builds the action's display
 * text.
 */
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Models.Resources;
using BrareTra.RALNOTEC.Rules;

namespace BrareTra.RALNOTEC.Web.ViewModels.Rule
{
  public abstract class BaseRuleActionMapper<TDomainModel> : BaseModelMapper<RuleActionViewModel, TDomainModel>
                                                            where TDomainModel : RuleActionImpl, new()
  {
    public override void MapToDomain(TDomainModel existingDomain, RuleActionViewModel model)
    {
      existingDomain.ApiServerId = model.ApiServerId;
      existingDomain.Destination = model.Destination;
      existingDomain.DestinationReturnValue = model.DestinationReturnValue;
      existingDomain.WorkflowId = model.WorkflowId;
    }

    public override void MapToModel(RuleActionViewModel existingModel, TDomainModel domainModel)
    {
      existingModel.ApiServerId = domainModel.ApiServerId;
      existingModel.Destination = domainModel.Destination;
      existingModel.DestinationReturnValue = domainModel.DestinationReturnValue;
      existingModel.WorkflowId = domainModel.WorkflowId;
    }

    /// <summary>
    /// When a workflow id is set and the workflow cache finds it, the workflow's name replaces
    /// textValue. An existing display text is kept unless overrideDisplayText is true. Example:
    /// textValue "Print", a null ActionDisplayText and workflow 5 cached as "Scan" give "Scan".
    /// </summary>
    protected void CreateActionDisplayText(RuleActionViewModel existingModel, string textValue, bool overrideDisplayText = false)
    {
      if (existingModel.WorkflowId.HasValue)
      {
        var workflow = WorkflowCache.Get().GetWorkflowById(existingModel.WorkflowId.Value);
        if (workflow != null)
          textValue = workflow.WorkflowName;
      }

      if (existingModel.ActionDisplayText == null || overrideDisplayText)
        existingModel.ActionDisplayText = textValue;
    }
  }
}
