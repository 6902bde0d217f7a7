using BrareTra.RALNOTEC.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using NLog;

namespace BrareTra.RALNOTEC.Reporting
{
    /// <summary>
    /// Represents a parameter of type Date
    /// </summary>
    public class ParameterDate : ReportParameter
    {
        /// <summary>
        /// StartDate and EndDate are the shared key names for single date parameters.
        /// </summary>
        public const string SharedEndDateKey = "EndDate";
        public const string SharedStartDateKey = "StartDate";

        private DateTime _value;

        public DateTime Value { get { return _value; } set { _value = value; } }

        public override bool HasEditor { get { return true; } }

        public override List<KeyValuePair<string, object>> GenerateParameterList()
        {
            List<KeyValuePair<string, object>> ret = new List<KeyValuePair<string, object>>();
            // The value is passed without conversion, whatever its Kind.
            ret.Add(new KeyValuePair<string, object>(this.Name, this.Value)); // Timezone not needed, done on client
            return ret;
        }

        #region Overrides of ReportParameter
        /// <summary>
        /// Duplicates the current ParameterDate
        /// </summary>
        /// <returns>A new instance of ParameterDate containing copies of the key details</returns>
        public override ReportParameter Clone()
        {
            // AvailableValues and AutoDefaults are shared references, not copied.
            var ret = new ParameterDate
            {
                IsVisible = this.IsVisible,
                AutoDefaults = this.AutoDefaults,
                AreAutoDefaultsChosen = this.AreAutoDefaultsChosen,
                AvailableValues = this.AvailableValues,
                Name = this.Name,
                Title = this.Title,
                Type = this.Type,
                Value = this.Value
            };

            return ret;
        }

        public override ValidateResult Validate()
        {
            ValidateResult ret = new ValidateResult();

            //DateTime doesn't require much validation here, just that it has a value
            if (this.Value == System.DateTime.MinValue)
            {
                ret.State = PAMessageState.Failed;
                ret.ValidationMessages.Add(new ValidationItem
                {
                    Key = this.Name,
                    Value = "An Invalid Date was chosen for this parameter"
                });
            }
            return ret;
        }
        #endregion
    }
}
