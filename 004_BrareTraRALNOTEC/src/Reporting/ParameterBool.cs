/*
 * Report parameter holding one boolean Value and a Default. GenerateParameterList sends a single
 * pair keyed by Name with Value boxed as object; Clone copies Default, Value and the shared
 * ReportParameter fields into a new instance; Validate returns a fresh ValidateResult to which no
 * errors are added.
 */
using System;
using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Reporting
{
    public class ParameterBool : ReportParameter
    {
        public bool Value { get; set; }
        public bool Default { get; set; }

        public override List<KeyValuePair<string, object>> GenerateParameterList()
        {
            var list = new List<KeyValuePair<string, object>>();
            list.Add(new KeyValuePair<string, object>(Name, Value));
            return list;
        }

        public override ReportParameter Clone()
        {
            var theClone = new ParameterBool();
            theClone.DefinitionGroupId = this.DefinitionGroupId;
            theClone.Default = this.Default;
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
