using System.ComponentModel.DataAnnotations;

using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Rules;
using BrareTra.RALNOTEC.Services.Cloud.Common;
using ValidationException = System.ComponentModel.DataAnnotations.ValidationException;

namespace BrareTra.RALNOTEC.Web.ViewModels.Rule
{
  /// <summary>
  /// Mapper object to convert from a DriverColorMode RuleCondition database object (or the underlying RuleConditionDriverColorMode class)
  /// to/from a RuleConditionViewModel class.
  /// </summary>
  public class DriverColorModeConditionMapper : CustomRuleConditionMapper<RuleConditionDriverColorMode>
  {
    #region Constructors and Destructors

    #endregion

    #region External Methods

    /// <summary>
    ///   Populates a RuleConditionDriverColorMode rule condition object from the values in the specified RuleConditionViewModel object.
    /// </summary>
    /// <param name="existingDomain">
    ///   The existing rule condition object to populate, or a new RuleConditionDriverColorMode object if there is no existing rule condition object.
    /// </param>
    /// <param name="model">The RuleConditionViewModel object containing the values to populate the rule condition object.</param>
    public override void MapToDomain(RuleConditionDriverColorMode existingDomain, RuleConditionViewModel model)
    {
      // Ensure that the parameters are valid.
      if (existingDomain == null)
      {
        // MapToDomain only fills in values, so a null target condition is an error.
        throw new ValidationException("An existing rule condition was not specified.");
      }

      if (model == null)
      {
        throw new ValidationException("An identity model was not specified.");
      }

      // Populate the shared rule condition values in the rule condition object.
      base.MapToDomain(existingDomain, model);

      // Populate custom values in the DriverColorMode rule condition.
      existingDomain.OperatorType = model.OperatorType;
      // bool.Parse accepts only "True" or "False", ignoring case and surrounding whitespace. Text
      // such as "1", "yes" or "on" throws FormatException, and null throws ArgumentNullException.
      // True means colour and false means black and white.
      existingDomain.ColorModeSetting = bool.Parse(model.ValueOne);
    }

    /// <summary>
    ///   Populates a RuleConditionViewModel view model object from the values in the specified RuleConditionDriverColorMode rule condition object.
    /// </summary>
    /// <param name="existingModel">The existing RuleConditionViewModel view model object to populate, or a new object if there is no existing RuleConditionViewModel view model object.</param>
    /// <param name="domainModel">The rule condition object containing the values to populate the RuleConditionViewModel view model object.</param>
    public override void MapToModel(RuleConditionViewModel existingModel, RuleConditionDriverColorMode domainModel)
    {
      // Ensure that the parameters are valid.
      if (existingModel == null)
      {
        existingModel = new RuleConditionViewModel();
      }

      // A null domain condition skips all mapping, leaving the view model's display text unset.
      if (domainModel == null)
      {
        return;
      }

      // Populate the shared rule condition values in the view model.
      base.MapToModel(existingModel, domainModel);

      // Populate custom values in the driver color mode rule condition.
      existingModel.OperatorType = domainModel.OperatorType;
      // bool.ToString gives "True" or "False", which bool.Parse reads back.
      existingModel.ValueOne = domainModel.ColorModeSetting.ToString();
      // The operator is ignored here. The text only reports the stored setting, translating
      // "color" for true and "black and white" for false.
      existingModel.DisplayText = $"the color mode setting of the job is {(domainModel.ColorModeSetting ? AltUI.Singleton.Translate("color") : AltUI.Singleton.Translate("black and white"))}.";
    }

    #endregion
  }
}
