using BrareTra.RALNOTEC.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using NLog;

namespace BrareTra.RALNOTEC.Reporting
{
    /// <summary>
    /// Represents a parameter of type Bool
    /// </summary>
    public class ParameterBool : ReportParameter
    {
        private bool _value;
        private bool _defaultValue;

        public bool Value { get { return _value; } set { _value = value; } }
        public bool Default { get { return _defaultValue; } set { _defaultValue = value; } }

        /// <summary>
        /// Yields one pair of name and current value; Default is not sent.
        /// </summary>
        public override List<KeyValuePair<string, object>> GenerateParameterList()
        {
            List<KeyValuePair<string, object>> ret = new List<KeyValuePair<string, object>>();
            ret.Add(new KeyValuePair<string, object>(this.Name, this.Value));
            return ret;
        }

        #region Overrides of ReportParameter
        /// <summary>
        /// Duplicates the current Bool parameter
        /// </summary>
        /// <returns>A new instance of ParameterBool containing copies of the key details</returns>
        public override ReportParameter Clone()
        {
            // AvailableValues and AutoDefaults are shared references, not copied.
            var ret = new ParameterBool
            {
                IsVisible = this.IsVisible,
                AutoDefaults = this.AutoDefaults,
                AreAutoDefaultsChosen = this.AreAutoDefaultsChosen,
                AvailableValues = this.AvailableValues,
                Name = this.Name,
                Title = this.Title,
                Type = this.Type,
                Default = this.Default,
                Value = this.Value
            };

            return ret;
        }

        public override ValidateResult Validate()
        {
            // Always succeeds, since a bool has no unset state.
            ValidateResult ret = new ValidateResult();

            //Bool always has a value, it's either checked or not 
            return ret;
        }
        #endregion
    }
}
