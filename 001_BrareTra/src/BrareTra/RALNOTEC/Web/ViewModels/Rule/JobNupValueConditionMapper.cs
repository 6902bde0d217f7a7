using System.ComponentModel.DataAnnotations;

using BrareTra.RALNOTEC.Rules;
using BrareTra.RALNOTEC.Services.Cloud.Common;

namespace BrareTra.RALNOTEC.Web.ViewModels.Rule
{
  /// <summary>
  /// Mapper object to convert from a JobNupValue RuleCondition database object (or the underlying RuleConditionJobNupValue class)
  /// to/from a RuleConditionViewModel class.
  /// </summary>
  public class JobNupValueConditionMapper : CustomRuleConditionMapper<RuleConditionJobNupValue>
  {
    #region Constructors and Destructors

    #endregion

    #region External Methods

    /// <summary>
    ///   Populates a RuleConditionJobNupValue rule condition object from the values in the specified RuleConditionViewModel object.
    /// </summary>
    /// <param name="existingDomain">
    ///   The existing rule condition object to populate, or a new RuleConditionJobNupValue object if there is no existing rule condition object.
    /// </param>
    /// <param name="model">The RuleConditionViewModel object containing the values to populate the rule condition object.</param>
    public override void MapToDomain(RuleConditionJobNupValue existingDomain, RuleConditionViewModel model)
    {
      // Ensure that the parameters are valid.
      if (existingDomain == null)
      {
        // The condition to populate must exist, so a null target throws.
        throw new ValidationException("An existing rule condition was not specified.");
      }

      if (model == null)
      {
        throw new ValidationException("An identity model was not specified.");
      }

      // Populate the shared rule condition values in the rule condition object.
      base.MapToDomain(existingDomain, model);

      // Populate custom values in the JobNupValue rule condition.
      existingDomain.OperatorType = model.OperatorType;
      // The pages-per-sheet value must be an integer string. For example, "4" parses, while "4
      // up", an empty string or null throws, after OperatorType is already set.
      existingDomain.JobNupValue = int.Parse(model.ValueOne);
    }

    /// <summary>
    ///   Populates a RuleConditionViewModel view model object from the values in the specified RuleConditionJobNupValue rule condition object.
    /// </summary>
    /// <param name="existingModel">The existing RuleConditionViewModel view model object to populate, or a new object if there is no existing RuleConditionViewModel view model object.</param>
    /// <param name="domainModel">The rule condition object containing the values to populate the RuleConditionViewModel view model object.</param>
    public override void MapToModel(RuleConditionViewModel existingModel, RuleConditionJobNupValue domainModel)
    {
      // Ensure that the parameters are valid.
      if (existingModel == null)
      {
        existingModel = new RuleConditionViewModel();
      }

      // A null domain condition leaves the view model unchanged.
      if (domainModel == null)
      {
        return;
      }

      // Populate the shared rule condition values in the view model.
      base.MapToModel(existingModel, domainModel);

      // Populate custom values in the job Nup value rule condition.
      existingModel.OperatorType = domainModel.OperatorType;
      // Plain digits keep ValueOne readable by int.Parse on the next save.
      existingModel.ValueOne = domainModel.JobNupValue.ToString();
      // The text shows only the number, in quotes, for example: the Nup is "4". The operator is
      // not included, unlike the page and copy counts.
      existingModel.DisplayText = $"the Nup is \"{domainModel.JobNupValue}\".";
    }

    #endregion
  }
}
