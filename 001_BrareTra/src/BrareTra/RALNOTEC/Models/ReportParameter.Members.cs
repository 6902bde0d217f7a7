using System.Collections.Generic;
using System.Linq;

namespace BrareTra.RALNOTEC.Models
{
    public partial class ReportParameter
    {
        // What the report parameters (ParameterBool, ParameterDate, ParameterDateRange, ParameterString, ParameterNumber)
        // carry and copy beside their value: whether the parameter is shown (and in which editor control), its caption,
        // its kind (ParameterType), the values offered and chosen by default, the parameter sets and the keys it is
        // linked to (a date range's ends), and whether a value is required or may be null.
        public bool IsVisible { get; set; } = true;
        public bool IsHidden { get => !IsVisible; set => IsVisible = !value; }
        public string ControlType { get; set; }
        public string Title { get; set; }
        public string Label { get => Title; set => Title = value; }
        public ReportParameterKind Type { get => ParameterType; set => ParameterType = value; }
        public ReportParameterKind PAParameterType { get => ParameterType; set => ParameterType = value; }
        public List<object> AvailableValues { get; set; } = new List<object>();
        public List<object> AutoDefaults { get; set; } = new List<object>();
        public bool AreAutoDefaultsChosen { get; set; }
        public List<object> ParameterSets { get; set; }
        public string LinkedKeys { get; set; }
        public bool Required { get; set; }
        public bool AllowNull { get; set; }

        // What the parameter editors (Web ViewModels/Shared Parameter*Mapper) read and write: whether the user may
        // change the value (IsOverridable) and has changed it (IsOverridden), whether its editor is shown, and its
        // caption and localization under the names the editors use.
        public bool IsOverridable { get; set; }
        public bool IsOverridden { get; set; }
        public bool ShowEditor { get; set; }
        public bool IsNameLocalized => IsLocalized;
        public string DisplayName { get => Title; set => Title = value; }

        /// <summary>A value's text in the parameter's resources (GetLocalizedElement).</summary>
        protected string Localize(string value) => GetLocalizedElement(value);

        /// <summary>
        /// Copies this parameter's settable values onto target, the properties of the type they share (a clone, or a
        /// parameter merged from this one).
        /// </summary>
        internal void AssignProperties(ReportParameter target)
        {
            foreach (var property in GetType().GetProperties().Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0
                                                                          && p.DeclaringType.IsInstanceOfType(target)))
                property.SetValue(target, property.GetValue(this));
        }
    }
}
