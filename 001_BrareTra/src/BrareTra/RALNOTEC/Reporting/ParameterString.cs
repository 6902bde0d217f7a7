/*
 * Represents a string report parameter and can duplicate it, carrying its own settings and the
 * inherited parameter fields into a new instance.
 */
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Reporting
{
    public class ParameterString : ReportParameter
    {
        private bool _allowEmpty = false;
        private string _default;
        private string _value;

        public bool AllowEmpty { get; set; }

        public string Default { get; set; }


        public string Value { get; set; }

        public override ReportParameter Clone()
        {
            // Only the properties named here reach the copy; any property added later must be
            // listed too, or the clone keeps its default value.
            ParameterString p = new ParameterString()
            {
                AllowEmpty = AllowEmpty,
                AllowNull = AllowNull,
                Default = Default,
                Label = Label,
                Name = Name,
                PAParameterType = PAParameterType,
                Required = Required,
                Value = Value
            };
            return p;
        }
    }
}
