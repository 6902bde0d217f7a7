/*
 * Limit holds one warning or stop rule: Evaluate compares its threshold Value against the page
 * count or cost in a JobCalculations, using the match mode carried by that JobCalculations rather
 * than by the rule. A static constructor registers display labels for PALimitType with
 * JsonEnumConverter once, before the type is first used. Validate gathers every failed check into
 * one message for ValidateResult.Build, and Clone returns a shallow copy.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using NLog;

#region

using System.Text;
#endregion

namespace BrareTra.RALNOTEC.Models
{
  /// Represents a limit and warning rule
  public class Limit
  {
    #region static

    static Limit()
    {
      // JobCostNoSave and JobCostTotal both show as "Non-Billable Cost"; any value not listed,
      // Unknown included, shows as "Unknown".
      JsonEnumConverter<PALimitType>.ToString(t =>
      {
        switch (t)
        {
          case PALimitType.PageNotAllowed:
            return "Print Control";
          case PALimitType.JobCost:
            return "Billable Cost";
          case PALimitType.JobCostNoSave:
            return "Non-Billable Cost";
          case PALimitType.JobCostTotal:
            return "Non-Billable Cost";
          case PALimitType.PageCount:
            return "Page Count";
          default:
            return "Unknown";
        }
      });
    }

    #endregion

    #region static fields
    internal static Limit empty;
    #endregion

    #region fields

    private int _limitId;
    private int _basicRuleId;
    private PALimitType _limitType;
    private string _title;
    private string _message;
    private decimal _value;
    private bool _stopJob;

    #endregion

    #region properties

    public int LimitId
    {
      get { return _limitId; }
      set { _limitId = value; }
    }
    public int BasicRuleId
    {
      get { return _basicRuleId; }
      set { _basicRuleId = value; }
    }
    public PALimitType LimitType
    {
      get { return _limitType; }
      set { _limitType = value; }
    }
    public String Title
    {
      get { return _title; }
      set { _title = value; }
    }
    public String Message
    {
      get { return _message; }
      set { _message = value; }
    }
    public decimal Value
    {
      get { return _value; }
      set { _value = value; }
    }
    public bool StopJob
    {
      get { return _stopJob; }
      set { _stopJob = value; }
    }

    #endregion

    #region methods

    public Limit Clone()
    {
      // Every field is a value type or an immutable string, so the shallow copy can be changed
      // without touching the original.
      Limit limit = (Limit) this.MemberwiseClone();
      return limit;
    }

    public bool Evaluate(JobCalculations calcs, bool forStop = false)
    {
      switch (LimitType)
      {
        case PALimitType.PageCount:
          {
            // Any match mode besides the three listed falls out of this switch, and the method
            // returns false.
            switch (calcs.Match)
            {
              case PALimitMatch.Greater:
                {
                  if (calcs.PageCount > Value) return true;
                  break;
                }
              case PALimitMatch.GreaterOrEqual:
                {
                  if (calcs.PageCount >= Value) return true;
                  break;
                }
              case PALimitMatch.Equal:
                {
                  if (calcs.PageCount == Value) return true;
                  break;
                }
            }
            break;
          }
        case PALimitType.JobCost:
        case PALimitType.JobCostNoSave:
          {
            // With forStop true, only JobCost rules are tested and JobCostNoSave rules break out
            // to false; with forStop false it is the reverse. For example, a JobCost rule with
            // Value 5 and Greater match returns true for a cost of 6 only when forStop is true.
            if (forStop == (LimitType == PALimitType.JobCostNoSave)) break;
            switch (calcs.Match)
            {
              case PALimitMatch.Greater:
                {
                  if (calcs.Cost > Value) return true;
                  break;
                }
              case PALimitMatch.GreaterOrEqual:
                {
                  if (calcs.Cost >= Value) return true;
                  break;
                }

              case PALimitMatch.Equal:
                {
                  if (calcs.Cost == Value) return true;
                  break;
                }
            }
            break;
          }
        case PALimitType.JobCostTotal:
          {
            // JobCostTotal rules never match here, so Evaluate returns false for them.
            break;
          }
      }
      return false;
    }
    #endregion

    #region validate

    public ValidateResult Validate()
    {
      StringBuilder sb = new StringBuilder();
      // Checks are not short-circuited, so an invalid rule can report up to three messages at
      // once, each ending in an HTML line break.
      if (LimitType == PALimitType.Unknown) sb.Append("The LimitType cannot be Unknown.<br />");
      if (String.IsNullOrEmpty(Title)) sb.Append("A Title is required.<br />");
      if (String.IsNullOrEmpty(Message)) sb.Append("A Message is required.<br />");
      return ValidateResult.Build(sb);
    }
    #endregion
  }
}
