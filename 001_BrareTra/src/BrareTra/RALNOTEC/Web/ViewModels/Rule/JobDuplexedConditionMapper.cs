using System.ComponentModel.DataAnnotations;

using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Rules;
using BrareTra.RALNOTEC.Services.Cloud.Common;
using ValidationException = System.ComponentModel.DataAnnotations.ValidationException;

namespace BrareTra.RALNOTEC.Web.ViewModels.Rule
{
  /// <summary>
  /// Mapper object to convert from a JobDuplexed RuleCondition database object (or the underlying RuleConditionJobDuplexed class)
  /// to/from a RuleConditionViewModel class.
  /// </summary>
  public class JobDuplexedConditionMapper : CustomRuleConditionMapper<RuleConditionJobDuplexed>
  {
    #region Constructors and Destructors

    #endregion

    #region External Methods

    /// <summary>
    ///   Populates a RuleConditionJobDuplexed rule condition object from the values in the specified RuleConditionViewModel object.
    /// </summary>
    /// <param name="existingDomain">
    ///   The existing rule condition object to populate, or a new RuleConditionJobDuplexed object if there is no existing rule condition object.
    /// </param>
    /// <param name="model">The RuleConditionViewModel object containing the values to populate the rule condition object.</param>
    public override void MapToDomain(RuleConditionJobDuplexed existingDomain, RuleConditionViewModel model)
    {
      // Ensure that the parameters are valid.
      if (existingDomain == null)
      {
        // A null target is rejected, because the condition to fill must come from the caller.
        throw new ValidationException("An existing rule condition was not specified.");
      }

      if (model == null)
      {
        throw new ValidationException("An identity model was not specified.");
      }

      // Populate the shared rule condition values in the rule condition object.
      base.MapToDomain(existingDomain, model);

      // Populate custom values in the JobDuplexed rule condition.
      existingDomain.OperatorType = model.OperatorType;
      // Only "True" or "False" parse, ignoring case and whitespace. A checkbox-style value such as
      // "on" or "1" throws FormatException after OperatorType has already been assigned.
      existingDomain.JobIsDuplexSetting = bool.Parse(model.ValueOne);
    }

    /// <summary>
    ///   Populates a RuleConditionViewModel view model object from the values in the specified RuleConditionJobDuplexed rule condition object.
    /// </summary>
    /// <param name="existingModel">The existing RuleConditionViewModel view model object to populate, or a new object if there is no existing RuleConditionViewModel view model object.</param>
    /// <param name="domainModel">The rule condition object containing the values to populate the RuleConditionViewModel view model object.</param>
    public override void MapToModel(RuleConditionViewModel existingModel, RuleConditionJobDuplexed domainModel)
    {
      // Ensure that the parameters are valid.
      if (existingModel == null)
      {
        existingModel = new RuleConditionViewModel();
      }

      // Without a domain condition nothing is copied, and the view model is returned as received.
      if (domainModel == null)
      {
        return;
      }

      // Populate the shared rule condition values in the view model.
      base.MapToModel(existingModel, domainModel);

      // Populate custom values in the job duplexed rule condition.
      existingModel.OperatorType = domainModel.OperatorType;
      // "True" or "False" round-trips through bool.Parse in MapToDomain.
      existingModel.ValueOne = domainModel.JobIsDuplexSetting.ToString();
      // The display text states the setting as duplexed or not duplexed, both translated.
      // OperatorType plays no part in the wording.
      existingModel.DisplayText = $"the job is {(domainModel.JobIsDuplexSetting ? AltUI.Singleton.Translate("duplexed") : AltUI.Singleton.Translate("not duplexed"))}.";
    }

    #endregion
  }
}
