using System;
using System.ComponentModel.DataAnnotations;

using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Rules;
using BrareTra.RALNOTEC.Services.Cloud.Common;
using ValidationException = System.ComponentModel.DataAnnotations.ValidationException;

namespace BrareTra.RALNOTEC.Web.ViewModels.Rule
{
  /// <summary>
  /// Mapper object to convert from a JobFrom RuleCondition database object (or the underlying RuleConditionJobFrom class)
  /// to/from a RuleConditionViewModel class.
  /// </summary>
  public class JobFromConditionMapper : CustomRuleConditionMapper<RuleConditionJobFrom>
  {
    #region Constructors and Destructors

    #endregion

    #region External Methods

    /// <summary>
    ///   Populates a RuleConditionJobFrom rule condition object from the values in the specified RuleConditionViewModel object.
    /// </summary>
    /// <param name="existingDomain">
    ///   The existing rule condition object to populate, or a new RuleConditionJobFrom object if there is no existing rule condition object.
    /// </param>
    /// <param name="model">The RuleConditionViewModel object containing the values to populate the rule condition object.</param>
    public override void MapToDomain(RuleConditionJobFrom existingDomain, RuleConditionViewModel model)
    {
      // Ensure that the parameters are valid.
      if (existingDomain == null)
      {
        // The caller must supply the condition object, so null throws instead of creating one.
        throw new ValidationException("An existing rule condition was not specified.");
      }

      if (model == null)
      {
        throw new ValidationException("An identity model was not specified.");
      }

      // Populate the shared rule condition values in the rule condition object.
      base.MapToDomain(existingDomain, model);

      // Populate custom values in the JobFrom rule condition.
      existingDomain.OperatorType = model.OperatorType; 
      // Enum.Parse needs the exact, case-sensitive PATransactionFrom member name. It also accepts
      // numeric text, even when the number matches no defined member. Unknown names throw
      // ArgumentException, and null throws ArgumentNullException.
      existingDomain.JobFromSetting = (PATransactionFrom)Enum.Parse(typeof(PATransactionFrom), model.ValueOne);
    }

    /// <summary>
    ///   Populates a RuleConditionViewModel view model object from the values in the specified RuleConditionJobFrom rule condition object.
    /// </summary>
    /// <param name="existingModel">The existing RuleConditionViewModel view model object to populate, or a new object if there is no existing RuleConditionViewModel view model object.</param>
    /// <param name="domainModel">The rule condition object containing the values to populate the RuleConditionViewModel view model object.</param>
    public override void MapToModel(RuleConditionViewModel existingModel, RuleConditionJobFrom domainModel)
    {
      // Ensure that the parameters are valid.
      if (existingModel == null)
      {
        existingModel = new RuleConditionViewModel();
      }

      // A null domain condition returns before any field or display text is set.
      if (domainModel == null)
      {
        return;
      }

      // Populate the shared rule condition values in the view model.
      base.MapToModel(existingModel, domainModel);

      // Populate custom values in the job from rule condition.
      existingModel.OperatorType = domainModel.OperatorType;
      // The member name is stored in ValueOne so that Enum.Parse can map it back to the same
      // value.
      existingModel.ValueOne = domainModel.JobFromSetting.ToString();
      // The source wording comes from the enum member's Description attribute and is not
      // translated. The operator does not appear in the text.
      existingModel.DisplayText = $"the job came from {domainModel.JobFromSetting.GetDescriptionAttributeText()}.";
    }

    #endregion
  }
}
