using System;
using System.Collections.Generic;
using System.Linq;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Services.Cloud.Common;

namespace BrareTra.RALNOTEC.Web.ViewModels.Rule
{
  public abstract partial class CustomRuleConditionMapper<TRuleDomainModel>
  {
    /// <summary>
    /// The condition's display text under each operator, a format of its values ({0}, {1}) worded as
    /// ConstructDisplayTextForCondition words it; each mapper holds its own, which it may reword.
    /// </summary>
    protected readonly Dictionary<NorlaRiaOperatorType, ConditionDisplayTextFormat> ConditionDisplayText =
      Enum.GetValues(typeof(NorlaRiaOperatorType)).Cast<NorlaRiaOperatorType>().ToDictionary(o => o, o => new ConditionDisplayTextFormat(o));

    protected ConditionDisplayTextFormat GetConditionDisplayText(NorlaRiaOperatorType operatorType)
    {
      return ConditionDisplayText[operatorType];
    }
  }

  /// <summary>
  /// The display text of a condition under one operator, as a format of the condition's values.
  /// </summary>
  public class ConditionDisplayTextFormat
  {
    public ConditionDisplayTextFormat(NorlaRiaOperatorType operatorType)
    {
      DisplayText = operatorType == NorlaRiaOperatorType.IsInRange || operatorType == NorlaRiaOperatorType.IsNotInRange
        ? "It applies when it is " + (operatorType == NorlaRiaOperatorType.IsNotInRange ? "not " : "") + "between \"{0}\" and \"{1}\"."
        : "It applies when it " + operatorType.GetDescriptionAttributeText() + " \"{0}\".";
    }

    public string DisplayText { get; set; }
  }
}
