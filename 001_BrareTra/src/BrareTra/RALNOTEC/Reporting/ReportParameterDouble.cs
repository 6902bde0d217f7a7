/*
 * A report parameter that carries a double value with bounds, a decimal flag and a default, adding
 * only these fields to the base ReportParameter. Clone copies them and then lets the base copy its
 * own state. Validate derives a range constraint from the bounds when none is set, then defers to
 * the base validation.
 */
using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Models.Enums;

namespace BrareTra.RALNOTEC.Reporting
{
    public class ReportParameterDouble : ReportParameter
    {
        private double _value;
        private double _maxValue;
        private double _minValue;
        private bool _allowDecimal;
        private double _default;

        public double Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public double MaxValue
        {
            get { return _maxValue; }
            set { _maxValue = value; }
        }

        public double MinValue
        {
            get { return _minValue; }
            set { _minValue = value; }
        }

        public bool AllowDecimal
        {
            get { return _allowDecimal; }
            set { _allowDecimal = value; }
        }

        public double Default
        {
            get { return _default; }
            set { _default = value; }
        }

        public override ReportParameter Clone()
        {
            var clone = new ReportParameterDouble
            {
                Value = Value,
                MaxValue = MaxValue,
                MinValue = MinValue,
                AllowDecimal = AllowDecimal,
                Default = Default,
            };
            // Copies the inherited parameter state onto the clone; without this call the copy
            // would hold only the double-specific fields.
            base.CopyBaseParameters(clone);

            return clone;
        }

        public override List<KeyValuePair<string, object>> GenerateParameterList()
        {
            List<KeyValuePair<string, object>> parameters = new List<KeyValuePair<string, object>>();
            // Emits exactly one pair, keyed by the parameter's Name and holding Value; Default,
            // the bounds and AllowDecimal are not included.
            var maxRowParam = new KeyValuePair<string, object>(Name, Value) { };
            parameters.Add(maxRowParam);

            return parameters;
        }

        public override ValidateResult Validate()
        {
            ValidateResult result = new ValidateResult();

            // The constraint is built only when Validate runs with Constraints unset. For example,
            // MinValue 0, MaxValue 10 and AllowDecimal false give one (0, 10, false) constraint.
            // Later changes to the bounds are not reflected unless Constraints is reset to null.
            if (Constraints == null)
            {
                Constraints = new List<ReportParameterConstraint> { new ReportParameterConstraint((double)MinValue, (double)MaxValue, AllowDecimal) };
            }

            result.CombineValidationResults(base.Validate());

            return result;
        }
    }
}
