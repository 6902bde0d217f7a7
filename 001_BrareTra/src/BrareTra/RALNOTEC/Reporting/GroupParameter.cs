/*
 * Builds the report parameter for a group selection, cloning by property copy and emitting the
 * chosen group id as one named report argument.
 */
using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Reporting
{
    public class GroupParameter : ReportParameter
    {
        /// <summary>
        /// Key is not assigned here, so the entry name depends on whatever Key the caller or base
        /// type sets.
        /// </summary>
        public GroupParameter()
        {
            this.ParameterType = ReportParameterKind.GroupList;
        }
        public int? GroupId { get; set; }
        public PAGroupMembershipType GroupType { get; set; }
        public override ReportParameter Clone()
        {
            var param = new GroupParameter();
            this.AssignProperties(param);
            return param;
        }

        /// <summary>
        /// Unlike the company parameter, a missing GroupId is sent as 0 rather than null.
        /// </summary>
        public override List<KeyValuePair<string, object>> GenerateParameterList()
        {
            var parmList = new List<KeyValuePair<string, object>> {
                    new KeyValuePair<string, object>(Key+"_GroupId", GroupId ?? 0)
                };
            return parmList;
        }

    }
}
