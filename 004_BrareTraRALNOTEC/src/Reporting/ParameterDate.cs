/*
 * Report parameter for a single DateTime, sent to the report as one pair keyed by Name. Clone
 * copies Value and the shared ReportParameter fields into a new ParameterDate, and Validate adds
 * no errors. SharedStartDateKey and SharedEndDateKey hold fixed key strings for a start and an end
 * date.
 */
using System;
using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Reporting
{
    public class ParameterDate : ReportParameter
    {
        public DateTime Value { get; set; }
        public const string SharedStartDateKey = "StartDate";
        public const string SharedEndDateKey = "EndDate";

        /// <summary>
        /// Always true for date parameters, whereas ParameterString copies HasEditor as a settable
        /// value.
        /// </summary>
        public override bool HasEditor
        {
            get { return true; }
        }

        public override List<KeyValuePair<string, object>> GenerateParameterList()
        {
            var list = new List<KeyValuePair<string, object>>();
            list.Add(new KeyValuePair<string, object>(Name, Value));
            return list;
        }

        public override ReportParameter Clone()
        {
            var theClone = new ParameterDate();
            theClone.DefinitionGroupId = this.DefinitionGroupId;
            theClone.Order = this.Order;
            theClone.Prompt = this.Prompt;
            theClone.ReportId = this.ReportId;
            theClone.Type = this.Type;
            theClone.Value = this.Value;
            return theClone;
        }

		public override ValidateResult Validate()
        {
			return new ValidateResult();
        }
	}
}
