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
    protected readonly Dictionary<RuleOperatorType, ConditionDisplayTextFormat> ConditionDisplayText =
      Enum.GetValues(typeof(RuleOperatorType)).Cast<RuleOperatorType>().ToDictionary(o => o, o => new ConditionDisplayTextFormat(o));

    protected ConditionDisplayTextFormat GetConditionDisplayText(RuleOperatorType operatorType)
    {
      return ConditionDisplayText[operatorType];
    }
  }

  /// <summary>
  /// The display text of a condition under one operator, as a format of the condition's values.
  /// </summary>
  public class ConditionDisplayTextFormat
  {
    public ConditionDisplayTextFormat(RuleOperatorType operatorType)
    {
      DisplayText = operatorType == RuleOperatorType.IsInRange || operatorType == RuleOperatorType.IsNotInRange
        ? "It applies when it is " + (operatorType == RuleOperatorType.IsNotInRange ? "not " : "") + "between \"{0}\" and \"{1}\"."
        : "It applies when it " + operatorType.GetDescriptionAttributeText() + " \"{0}\".";
    }

    public string DisplayText { get; set; }
  }
}
