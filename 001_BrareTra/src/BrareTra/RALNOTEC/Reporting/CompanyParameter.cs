/*
 * Builds the report parameter for a company selection: the constructor fixes the parameter kind
 * and the shared key, Clone copies properties onto a fresh instance, and GenerateParameterList
 * turns the chosen company into a single named report argument.
 */
using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;
namespace BrareTra.RALNOTEC.Reporting
{
    public class CompanyParameter : ReportParameter
    {
        public CompanyParameter()
        {
            this.ParameterType = ReportParameterKind.CompanyList;
            this.Key = SharedKey;
        }
        public int? CompanyId { get; set; }
        public override ReportParameter Clone()
        {
            var param = new CompanyParameter();
            this.AssignProperties(param);
            return param;
        }
        public const string SharedKey = "CompanyId";

        /// <summary>
        /// A CompanyId of 0 is sent as null, the same as an unset one; with Key still SharedKey the
        /// entry is named "CompanyId_CompanyId".
        /// </summary>
        public override List<KeyValuePair<string, object>> GenerateParameterList()
        {
            var parmList = new List<KeyValuePair<string, object>>
                {
                    new KeyValuePair<string, object>(Key + "_CompanyId", (CompanyId == 0 ? null : CompanyId))
                };
            return parmList;
        }
    }
}
