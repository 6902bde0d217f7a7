using System.ComponentModel.DataAnnotations;

using BrareTra.RALNOTEC.Rules;
using BrareTra.RALNOTEC.Services.Cloud.Common;

namespace BrareTra.RALNOTEC.Web.ViewModels.Rule
{
  /// <summary>
  /// Mapper object to convert from a DocumentTitle RuleCondition database object (or the underlying RuleConditionDocumentTitle class)
  /// to/from a RuleConditionViewModel class.
  /// </summary>
  public class DocumentTitleConditionMapper : CustomRuleConditionMapper<RuleConditionDocumentTitle>
  {
    #region Constructors and Destructors

    #endregion

    #region External Methods

    /// <summary>
    ///   Populates a RuleConditionDocumentTitle rule condition object from the values in the specified RuleConditionViewModel object.
    /// </summary>
    /// <param name="existingDomain">
    ///   The existing rule condition object to populate, or a new RuleConditionDocumentTitle object if there is no existing rule condition object.
    /// </param>
    /// <param name="model">The RuleConditionViewModel object containing the values to populate the rule condition object.</param>
    public override void MapToDomain(RuleConditionDocumentTitle existingDomain, RuleConditionViewModel model)
    {
      // Ensure that the parameters are valid.
      if (existingDomain == null)
      {
        // The target condition must be supplied. A null target is rejected rather than created
        // here.
        throw new ValidationException("An existing rule condition was not specified.");
      }

      if (model == null)
      {
        throw new ValidationException("An identity model was not specified.");
      }

      // Populate the shared rule condition values in the rule condition object.
      base.MapToDomain(existingDomain, model);

      // Populate custom values in the DocumentTitle rule condition.
      existingDomain.OperatorType = model.OperatorType;
      // The title pattern is stored exactly as entered. No trimming or validation happens, so an
      // empty or null ValueOne is kept.
      existingDomain.DocumentTitle = model.ValueOne;
    }

    /// <summary>
    ///   Populates a RuleConditionViewModel view model object from the values in the specified RuleConditionDocumentTitle rule condition object.
    /// </summary>
    /// <param name="existingModel">The existing RuleConditionViewModel view model object to populate, or a new object if there is no existing RuleConditionViewModel view model object.</param>
    /// <param name="domainModel">The rule condition object containing the values to populate the RuleConditionViewModel view model object.</param>
    public override void MapToModel(RuleConditionViewModel existingModel, RuleConditionDocumentTitle domainModel)
    {
      // Ensure that the parameters are valid.
      if (existingModel == null)
      {
        existingModel = new RuleConditionViewModel();
      }

      // With no domain condition the method returns, and the view model keeps whatever it held
      // before.
      if (domainModel == null)
      {
        return;
      }

      // Populate the shared rule condition values in the view model.
      base.MapToModel(existingModel, domainModel);

      // Populate custom values in the document title rule condition.
      existingModel.OperatorType = domainModel.OperatorType;
      // The raw stored title goes back into ValueOne so that editing and saving reproduce it
      // unchanged.
      existingModel.ValueOne = domainModel.DocumentTitle;
      // The operator wording is translated, but the title is shown in single quotes exactly as
      // stored. Any quote characters inside the title are not escaped.
      existingModel.DisplayText = $"the document title {AltUI.Singleton.Translate(domainModel.OperatorType.GetDescriptionAttributeText())} '{domainModel.DocumentTitle}'";

    }

    #endregion
  }
}
