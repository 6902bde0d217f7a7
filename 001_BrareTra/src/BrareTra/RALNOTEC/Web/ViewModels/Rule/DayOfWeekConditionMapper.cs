using System;
using System.ComponentModel.DataAnnotations;

using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Rules;
using BrareTra.RALNOTEC.Services.Cloud.Common;
using ValidationException = System.ComponentModel.DataAnnotations.ValidationException;

namespace BrareTra.RALNOTEC.Web.ViewModels.Rule
{
  /// <summary>
  /// Mapper object to convert from a DayOfWeek RuleCondition database object (or the underlying RuleConditionDayOfWeek class)
  /// to/from a RuleConditionViewModel class.
  /// </summary>
  public class DayOfWeekConditionMapper : CustomRuleConditionMapper<RuleConditionDayOfWeek>
  {
    #region Constructors and Destructors

    #endregion

    #region External Methods

    /// <summary>
    ///   Populates a RuleConditionDayOfWeek rule condition object from the values in the specified RuleConditionViewModel object.
    /// </summary>
    /// <param name="existingDomain">
    ///   The existing rule condition object to populate, or a new RuleConditionDayOfWeek object if there is no existing rule condition object.
    /// </param>
    /// <param name="model">The RuleConditionViewModel object containing the values to populate the rule condition object.</param>
    public override void MapToDomain(RuleConditionDayOfWeek existingDomain, RuleConditionViewModel model)
    {
      // Ensure that the parameters are valid.
      if (existingDomain == null)
      {
        // A null target throws. This mapper fills an existing condition and never creates one.
        throw new ValidationException("An existing rule condition was not specified.");
      }

      if (model == null)
      {
        throw new ValidationException("An identity model was not specified.");
      }

      // Populate the shared rule condition values in the rule condition object.
      base.MapToDomain(existingDomain, model);

      // Populate custom values in the DayOfWeek rule condition.
      existingDomain.OperatorType = model.OperatorType;
      // Enum.Parse is case-sensitive here, so "monday" throws ArgumentException while "Monday"
      // works. It also accepts numeric text: "3" becomes Wednesday, and an out-of-range number
      // such as "9" is accepted without error. A null ValueOne throws ArgumentNullException.
      existingDomain.DayOfWeek = (DayOfWeek)Enum.Parse(typeof(DayOfWeek), model.ValueOne);
    }

    /// <summary>
    ///   Populates a RuleConditionViewModel view model object from the values in the specified RuleConditionDayOfWeek rule condition object.
    /// </summary>
    /// <param name="existingModel">The existing RuleConditionViewModel view model object to populate, or a new object if there is no existing RuleConditionViewModel view model object.</param>
    /// <param name="domainModel">The rule condition object containing the values to populate the RuleConditionViewModel view model object.</param>
    public override void MapToModel(RuleConditionViewModel existingModel, RuleConditionDayOfWeek domainModel)
    {
      // Ensure that the parameters are valid.
      if (existingModel == null)
      {
        existingModel = new RuleConditionViewModel();
      }

      // A missing domain condition leaves the view model unchanged.
      if (domainModel == null)
      {
        return;
      }

      // Populate the shared rule condition values in the view model.
      base.MapToModel(existingModel, domainModel);

      // Populate custom values in the day of week rule condition.
      existingModel.OperatorType = domainModel.OperatorType;
      // The enum name, for example "Friday", is exactly what Enum.Parse reads back in MapToDomain.
      existingModel.ValueOne = domainModel.DayOfWeek.ToString();
      // The operator is not part of this text. It always says "is", whatever OperatorType holds,
      // and the day name comes from its Description attribute.
      existingModel.DisplayText = $"the day of the week is {domainModel.DayOfWeek.GetDescriptionAttributeText()}.";
    }

    #endregion
  }
}
