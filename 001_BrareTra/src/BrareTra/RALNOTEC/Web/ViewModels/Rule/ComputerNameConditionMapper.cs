using System.ComponentModel.DataAnnotations;

using BrareTra.RALNOTEC.Rules;
using BrareTra.RALNOTEC.Services.Cloud.Common;

namespace BrareTra.RALNOTEC.Web.ViewModels.Rule
{
  /// <summary>
  /// Mapper object to convert from a ComputerName RuleCondition database object (or the underlying RuleConditionComputerName class)
  /// to/from a RuleConditionViewModel class.
  /// </summary>
  public class ComputerNameConditionMapper : CustomRuleConditionMapper<RuleConditionComputerName>
  {
    #region Constructors and Destructors

    #endregion

    #region External Methods

    /// <summary>
    ///   Populates a RuleConditionComputerName rule condition object from the values in the specified RuleConditionViewModel object.
    /// </summary>
    /// <param name="existingDomain">
    ///   The existing rule condition object to populate, or a new RuleConditionComputerName object if there is no existing rule condition object.
    /// </param>
    /// <param name="model">The RuleConditionViewModel object containing the values to populate the rule condition object.</param>
    public override void MapToDomain(RuleConditionComputerName existingDomain, RuleConditionViewModel model)
    {
      // Ensure that the parameters are valid.
      if (existingDomain == null)
      {
        // A null target throws rather than being replaced, so callers must create the condition
        // before mapping.
        throw new ValidationException("An existing rule condition was not specified.");
      }

      if (model == null)
      {
        throw new ValidationException("An identity model was not specified.");
      }

      // Populate the shared rule condition values in the rule condition object.
      base.MapToDomain(existingDomain, model);

      // Populate custom values in the ComputerName rule condition.
      existingDomain.OperatorType = model.OperatorType;
      // The name is copied as typed, with no trimming and no null check. An empty or null ValueOne
      // is stored as is.
      existingDomain.ComputerName = model.ValueOne;
    }

    /// <summary>
    ///   Populates a RuleConditionViewModel view model object from the values in the specified RuleConditionComputerName rule condition object.
    /// </summary>
    /// <param name="existingModel">The existing RuleConditionViewModel view model object to populate, or a new object if there is no existing RuleConditionViewModel view model object.</param>
    /// <param name="domainModel">The rule condition object containing the values to populate the RuleConditionViewModel view model object.</param>
    public override void MapToModel(RuleConditionViewModel existingModel, RuleConditionComputerName domainModel)
    {
      // Ensure that the parameters are valid.
      if (existingModel == null)
      {
        existingModel = new RuleConditionViewModel();
      }

      // A missing domain condition returns early and leaves the view model without base values or
      // display text.
      if (domainModel == null)
      {
        return;
      }

      // Populate the shared rule condition values in the view model.
      base.MapToModel(existingModel, domainModel);

      // Populate custom values in the computer name rule condition.
      existingModel.OperatorType = domainModel.OperatorType;
      // ValueOne round-trips the raw name, so MapToDomain gets back exactly what was stored.
      existingModel.ValueOne = domainModel.ComputerName;
      // Only the operator wording is passed through the translator; the name itself is quoted
      // verbatim. For example, the text reads "the workstation name <translated operator> 'PC01'".
      existingModel.DisplayText = $"the workstation name {AltUI.Singleton.Translate(domainModel.OperatorType.GetDescriptionAttributeText())} '{domainModel.ComputerName}'";
    }

    #endregion
  }
}
