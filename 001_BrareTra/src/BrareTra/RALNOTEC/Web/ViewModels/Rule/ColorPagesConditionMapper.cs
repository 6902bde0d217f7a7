using System.ComponentModel.DataAnnotations;

using BrareTra.RALNOTEC.Rules;
using BrareTra.RALNOTEC.Services.Cloud.Common;

namespace BrareTra.RALNOTEC.Web.ViewModels.Rule
{
  /// <summary>
  /// Mapper object to convert from a ColorPages RuleCondition database object (or the underlying RuleConditionColorPages class)
  /// to/from a RuleConditionViewModel class.
  /// </summary>
  public class ColorPagesConditionMapper : CustomRuleConditionMapper<RuleConditionColorPages>
  {
    #region Constructors and Destructors

    #endregion

    #region External Methods

    /// <summary>
    ///   Populates a RuleConditionColorPages rule condition object from the values in the specified RuleConditionViewModel object.
    /// </summary>
    /// <param name="existingDomain">
    ///   The existing rule condition object to populate, or a new RuleConditionColorPages object if there is no existing rule condition object.
    /// </param>
    /// <param name="model">The RuleConditionViewModel object containing the values to populate the rule condition object.</param>
    public override void MapToDomain(RuleConditionColorPages existingDomain, RuleConditionViewModel model)
    {
      // Ensure that the parameters are valid.
      if (existingDomain == null)
      {
        // MapToDomain throws here rather than creating a new object, so the caller must always
        // supply the target condition.
        throw new ValidationException("An existing rule condition was not specified.");
      }

      if (model == null)
      {
        throw new ValidationException("An identity model was not specified.");
      }

      // Populate the shared rule condition values in the rule condition object.
      base.MapToDomain(existingDomain, model);

      // Populate custom values in the ColorPages rule condition.
      existingDomain.OperatorType = model.OperatorType;
      // int.Parse uses the current culture. It throws FormatException on text such as "abc" or
      // "2.5", ArgumentNullException on a null ValueOne, and OverflowException above
      // 2,147,483,647. When it throws, OperatorType and the base values have already been written
      // to the domain object.
      existingDomain.ColorPageCount = int.Parse(model.ValueOne);
    }

    /// <summary>
    ///   Populates a RuleConditionViewModel view model object from the values in the specified RuleConditionColorPages rule condition object.
    /// </summary>
    /// <param name="existingModel">The existing RuleConditionViewModel view model object to populate, or a new object if there is no existing RuleConditionViewModel view model object.</param>
    /// <param name="domainModel">The rule condition object containing the values to populate the RuleConditionViewModel view model object.</param>
    public override void MapToModel(RuleConditionViewModel existingModel, RuleConditionColorPages domainModel)
    {
      // Ensure that the parameters are valid.
      if (existingModel == null)
      {
        // A null domain leaves the view model exactly as the caller passed it, with no base values
        // and no display text.
        existingModel = new RuleConditionViewModel();
      }

      if (domainModel == null)
      {
        return;
      }

      // Populate the shared rule condition values in the view model.
      base.MapToModel(existingModel, domainModel);

      // Populate custom values in the color pages rule condition.
      existingModel.OperatorType = domainModel.OperatorType;
      // ValueOne keeps the plain digits, for example "1234", so MapToDomain's int.Parse can read
      // it back. The group separators appear only in DisplayText.
      existingModel.ValueOne = domainModel.ColorPageCount.ToString();
      // N0 adds group separators and no decimals, so 1234 pages reads "1,234" under an en-US
      // culture. The operator word comes from its Description attribute and is not translated
      // here, unlike the workstation and title text.
      existingModel.DisplayText = $"the color pages are {domainModel.OperatorType.GetDescriptionAttributeText()} {domainModel.ColorPageCount:N0}";
    }

    #endregion
  }
}
