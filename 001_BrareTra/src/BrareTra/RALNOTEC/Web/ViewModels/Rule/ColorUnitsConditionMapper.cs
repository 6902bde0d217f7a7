using System.ComponentModel.DataAnnotations;

using BrareTra.RALNOTEC.Rules;
using BrareTra.RALNOTEC.Services.Cloud.Common;

namespace BrareTra.RALNOTEC.Web.ViewModels.Rule
{
  /// <summary>
  /// Mapper object to convert from a ColorUnits RuleCondition database object (or the underlying RuleConditionColorUnits class)
  /// to/from a RuleConditionViewModel class.
  /// </summary>
  public class ColorUnitsConditionMapper : CustomRuleConditionMapper<RuleConditionColorUnits>
  {
    #region Constructors and Destructors

    #endregion

    #region External Methods

    /// <summary>
    ///   Populates a RuleConditionColorUnits rule condition object from the values in the specified RuleConditionViewModel object.
    /// </summary>
    /// <param name="existingDomain">
    ///   The existing rule condition object to populate, or a new RuleConditionColorUnits object if there is no existing rule condition object.
    /// </param>
    /// <param name="model">The RuleConditionViewModel object containing the values to populate the rule condition object.</param>
    public override void MapToDomain(RuleConditionColorUnits existingDomain, RuleConditionViewModel model)
    {
      // Ensure that the parameters are valid.
      if (existingDomain == null)
      {
        // The target must already exist, because this method only fills in values and never
        // creates a condition.
        throw new ValidationException("An existing rule condition was not specified.");
      }

      if (model == null)
      {
        throw new ValidationException("An identity model was not specified.");
      }

      // Populate the shared rule condition values in the rule condition object.
      base.MapToDomain(existingDomain, model);

      // Populate custom values in the ColorUnits rule condition.
      existingDomain.OperatorType = model.OperatorType;
      // decimal.Parse reads ValueOne in the current culture, so "1.5" and "1,5" mean different
      // things depending on the server's culture. Empty, null or non-numeric text throws after
      // OperatorType has already been set.
      existingDomain.ColorUnitCount = decimal.Parse(model.ValueOne);
    }

    /// <summary>
    ///   Populates a RuleConditionViewModel view model object from the values in the specified RuleConditionColorUnits rule condition object.
    /// </summary>
    /// <param name="existingModel">The existing RuleConditionViewModel view model object to populate, or a new object if there is no existing RuleConditionViewModel view model object.</param>
    /// <param name="domainModel">The rule condition object containing the values to populate the RuleConditionViewModel view model object.</param>
    public override void MapToModel(RuleConditionViewModel existingModel, RuleConditionColorUnits domainModel)
    {
      // Ensure that the parameters are valid.
      if (existingModel == null)
      {
        existingModel = new RuleConditionViewModel();
      }

      // With no domain condition there is nothing to copy, and the view model is returned
      // untouched.
      if (domainModel == null)
      {
        return;
      }

      // Populate the shared rule condition values in the view model.
      base.MapToModel(existingModel, domainModel);

      // Populate custom values in the color units rule condition.
      existingModel.OperatorType = domainModel.OperatorType;
      // The default ToString keeps every stored digit, for example 2.50 stays "2.50", and it uses
      // the same culture that decimal.Parse reads, so the value survives an edit round trip.
      existingModel.ValueOne = domainModel.ColorUnitCount.ToString();
      // There is no format specifier, unlike the page and copy counts. A unit count shows exactly
      // as stored, for example "the color units are ... 2.50".
      existingModel.DisplayText = $"the color units are {domainModel.OperatorType.GetDescriptionAttributeText()} {domainModel.ColorUnitCount}";
    }

    #endregion
  }
}
