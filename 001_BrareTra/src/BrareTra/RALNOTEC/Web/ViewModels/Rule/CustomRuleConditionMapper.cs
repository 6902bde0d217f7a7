using System.ComponentModel.DataAnnotations;

using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Rules;
using BrareTra.RALNOTEC.Services.Cloud.Common;
using ValidationException = System.ComponentModel.DataAnnotations.ValidationException;

namespace BrareTra.RALNOTEC.Web.ViewModels.Rule
{
  /// <summary>
  /// Mapper object to convert from a RuleCondition database object (or the underlying RuleConditionImpl class)
  /// to/from a RuleConditionViewModel class.
  /// </summary>
  public abstract partial class CustomRuleConditionMapper<TRuleDomainModel> : BaseModelMapper<RuleConditionViewModel, TRuleDomainModel>
    where TRuleDomainModel : RuleConditionImpl, new()
  {
    #region Constructors and Destructors

    #endregion

    #region External Methods

    /// <summary>
    ///   Populates a TRuleDomainModel rule condition object from the values in the specified RuleConditionViewModel object.
    /// </summary>
    /// <param name="existingDomain">
    ///   The existing rule condition object to populate, or a new TRuleDomainModel object if there is no existing rule condition object.
    /// </param>
    /// <param name="model">The RuleConditionViewModel object containing the values to populate the rule condition object.</param>
    public override void MapToDomain(TRuleDomainModel existingDomain, RuleConditionViewModel model)
    {
      // Ensure that the parameters are valid.
      if (existingDomain == null)
      {
        // Subclasses call this base method after doing the same null checks themselves, so for
        // them these checks never fire. They matter only when the base is used directly.
        throw new ValidationException("An existing rule condition was not specified.");
      }

      if (model == null)
      {
        throw new ValidationException("An identity model was not specified.");
      }

      // Not much to do... the unique values in the rule condition observer don't need to be stored in the database.
      // The observer values are based off of the OperatorType and from those two conditions get rebuilt in PREFast.
    }

    /// <summary>
    ///   Populates a RuleConditionViewModel view model object from the values in the specified TRuleDomainModel rule condition object.
    /// </summary>
    /// <param name="existingModel">The existing RuleConditionViewModel view model object to populate, or a new object if there is no existing RuleConditionViewModel view model object.</param>
    /// <param name="domainModel">The rule condition object containing the values to populate the RuleConditionViewModel view model object.</param>
    public override void MapToModel(RuleConditionViewModel existingModel, TRuleDomainModel domainModel)
    {
      // Ensure that the parameters are valid.
      if (existingModel == null)
      {
        // Each subclass calls this base method after its own null checks and then writes its own
        // fields. This method copies nothing itself.
        existingModel = new RuleConditionViewModel();
      }

      if (domainModel == null)
      {
        return;
      }

      // Not much to do... the unique values in the rule condition observer don't need to be stored in the database.
      // The observer values are based off of the OperatorType and from those two conditions get rebuilt in PREFast.
    }

    /// <summary>
    /// Creates the display text off of the passed in operator and values
    /// </summary>
    /// <param name="existingModel">The existing model.</param>
    /// <param name="valueOne">The value one.</param>
    /// <param name="valueTwo">The value two.</param>
    protected virtual void CreateConditionDisplayText(RuleConditionViewModel existingModel, string valueOne, string valueTwo = "")
    {
      // Now construct the description
      ConstructDisplayTextForCondition(existingModel, valueOne, valueTwo);
    }

    /// <summary>
    /// Creates the display text off of the passed in operator and values
    /// </summary>
    /// <param name="existingModel">The existing model.</param>
    /// <param name="valueOne">The value one.</param>
    /// <param name="valueTwo">The value two.</param>
    protected virtual void CreateConditionDisplayText(RuleConditionViewModel existingModel, int valueOne, int valueTwo = 0)
    {
      // Now construct the description
      ConstructDisplayTextForCondition(existingModel, valueOne.ToString(), valueTwo.ToString());
    }

    /// <summary>
    /// Creates the display text off of the passed in operator and values
    /// </summary>
    /// <param name="existingModel">The existing model.</param>
    /// <param name="valueOne">The value one.</param>
    /// <param name="valueTwo">The value two.</param>
    protected void CreateConditionDisplayText(RuleConditionViewModel existingModel, decimal valueOne, decimal valueTwo)
    {
      // Now construct the description
      ConstructDisplayTextForCondition(existingModel, valueOne.ToString(), valueTwo.ToString());
    }

    #endregion

    #region Member Data

    /// <summary>
    /// Construct the display text for the condition
    /// </summary>
    /// <param name="existingModel">The existing model.</param>
    /// <param name="valueOne">The value one.</param>
    /// <param name="valueTwo">The value two.</param>
    protected static void ConstructDisplayTextForCondition(RuleConditionViewModel existingModel, string valueOne, string valueTwo)
    {
   
      // The description word
      string operatorDescription = existingModel.OperatorType.GetDescriptionAttributeText();
      
      // Select the appropriate string
      switch (existingModel.OperatorType)
      {
        // All of these operators compare against a single value, so only valueOne appears in the
        // text, quoted. For example: It applies when the title contains "report".
        case RuleOperatorType.Is:
        case RuleOperatorType.IsNot:
        case RuleOperatorType.IsGreaterThan:
        case RuleOperatorType.IsGreaterThanOrEqual:
        case RuleOperatorType.IsLessThan:
        case RuleOperatorType.IsLessThanOrEqual:
        case RuleOperatorType.StartsWith:
        case RuleOperatorType.EndsWith:
        case RuleOperatorType.Contains:
        case RuleOperatorType.DoesNotContain:
          existingModel.DisplayText = $"It applies when the {existingModel.ObserverName} {operatorDescription} \"{valueOne}\".";
          break;

        // IsInRange is the only case that reads valueTwo. Through the int overload an unset second
        // value arrives as "0", so the text reads between "5" and "0".
        case RuleOperatorType.IsInRange:
          existingModel.DisplayText = $"It applies when the {existingModel.ObserverName} is between \"{valueOne}\" and \"{valueTwo}\".";
          break;

        // Any operator not listed above, including ones added to the enum later, gets this fixed
        // placeholder text. New operators therefore need a case here.
        default:
          existingModel.DisplayText = "We do not know how to handle this.";
          break;
      }
    }

    #endregion
  }
}
