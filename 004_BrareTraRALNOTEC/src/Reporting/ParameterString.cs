/*
 * Report parameter holding text that may list several values separated by commas.
 * GenerateParameterList splits Value into trimmed, non-empty items, sends each under Name plus its
 * zero-based index, then the item count under Name plus "Count", so a report can read a variable
 * number of values. Clone copies every property into a new instance, and Validate adds no errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Reporting
{
    public class ParameterString : ReportParameter
    {
        public bool AllowEmpty { get; set; }
        public string Default { get; set; }
        public string Value { get; set; }

        public override List<KeyValuePair<string, object>> GenerateParameterList()
        {
            var list = new List<KeyValuePair<string, object>>();

            // For example, Name "Site" and Value "a, b,,c" give Site0=a, Site1=b, Site2=c and
            // SiteCount=3; a Value made only of spaces or commas gives just SiteCount=0. Value
            // must not be null, since Split is called on it directly.
            List<string> valueSplit = (from x in Value.Split(new string[]{", ", ","}, StringSplitOptions.RemoveEmptyEntries)
                                       where x.Trim() != string.Empty
                                       select x.Trim()).ToList();
            for (int i = 0; i < valueSplit.Count; i++)
            {
                list.Add(new KeyValuePair<string, object>(Name + i.ToString(), valueSplit[i]));
            }
            list.Add(new KeyValuePair<string, object>(Name + "Count", valueSplit.Count));

            return list;
        }

        public override ReportParameter Clone()
        {
            var theClone = new ParameterString();
            theClone.DefinitionGroupId = this.DefinitionGroupId;
            theClone.AllowEmpty = this.AllowEmpty;
            theClone.Default = this.Default;
            theClone.HasEditor = this.HasEditor;
            theClone.Name = this.Name;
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
