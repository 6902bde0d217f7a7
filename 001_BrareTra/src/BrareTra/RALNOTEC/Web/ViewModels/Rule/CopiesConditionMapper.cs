using System.ComponentModel.DataAnnotations;

using BrareTra.RALNOTEC.Rules;
using BrareTra.RALNOTEC.Services.Cloud.Common;

namespace BrareTra.RALNOTEC.Web.ViewModels.Rule
{
  /// <summary>
  /// Mapper object to convert from a Copies RuleCondition database object (or the underlying RuleConditionCopies class)
  /// to/from a RuleConditionViewModel class.
  /// </summary>
  public class CopiesConditionMapper : CustomRuleConditionMapper<RuleConditionCopies>
  {
    #region Constructors and Destructors

    #endregion

    #region External Methods

    /// <summary>
    ///   Populates a RuleConditionCopies rule condition object from the values in the specified RuleConditionViewModel object.
    /// </summary>
    /// <param name="existingDomain">
    ///   The existing rule condition object to populate, or a new RuleConditionCopies object if there is no existing rule condition object.
    /// </param>
    /// <param name="model">The RuleConditionViewModel object containing the values to populate the rule condition object.</param>
    public override void MapToDomain(RuleConditionCopies existingDomain, RuleConditionViewModel model)
    {
      // Ensure that the parameters are valid.
      if (existingDomain == null)
      {
        // This mapper never creates the condition, so a null target is an error and not a request
        // for a new object.
        throw new ValidationException("An existing rule condition was not specified.");
      }

      if (model == null)
      {
        throw new ValidationException("An identity model was not specified.");
      }

      // Populate the shared rule condition values in the rule condition object.
      base.MapToDomain(existingDomain, model);

      // Populate custom values in the Copies rule condition.
      existingDomain.OperatorType = model.OperatorType;
      // Copies must be whole numbers that fit in an int. A value such as "1.0" or "1,000" throws
      // FormatException under the default integer parsing, and that happens after OperatorType is
      // already set.
      existingDomain.CopyCount = int.Parse(model.ValueOne);
    }

    /// <summary>
    ///   Populates a RuleConditionViewModel view model object from the values in the specified RuleConditionCopies rule condition object.
    /// </summary>
    /// <param name="existingModel">The existing RuleConditionViewModel view model object to populate, or a new object if there is no existing RuleConditionViewModel view model object.</param>
    /// <param name="domainModel">The rule condition object containing the values to populate the RuleConditionViewModel view model object.</param>
    public override void MapToModel(RuleConditionViewModel existingModel, RuleConditionCopies domainModel)
    {
      // Ensure that the parameters are valid.
      if (existingModel == null)
      {
        existingModel = new RuleConditionViewModel();
      }

      // A null domain condition returns before any values are copied into the view model.
      if (domainModel == null)
      {
        return;
      }

      // Populate the shared rule condition values in the view model.
      base.MapToModel(existingModel, domainModel);

      // Populate custom values in the copies rule condition.
      existingModel.OperatorType = domainModel.OperatorType;
      // Unformatted digits keep ValueOne parseable by int.Parse. The N0 separators are used only
      // for display.
      existingModel.ValueOne = domainModel.CopyCount.ToString();
      // N0 renders 2500 copies as "2,500" under an en-US culture. The operator text is the raw
      // Description attribute, not a translation.
      existingModel.DisplayText = $"the copies are {domainModel.OperatorType.GetDescriptionAttributeText()} {domainModel.CopyCount:N0}";
    }

    #endregion
  }
}
