namespace BrareTra.RALNOTEC.Reporting
{
    using Models;
    using System.Collections.Generic;

    /// <summary>
    /// Encapsulates a parameter for a <see cref="Reports.ReportQueryTask">report execution</see> operation that serves as a group identifier.
    /// </summary>
    public class ParameterGroup : ReportParameter
    {
        /// <summary>
        /// Nullable so that an unselected group is not confused with a group whose id is 0.
        /// </summary>
        private int? groupId;
        /// <summary>
        /// Not nullable, so an unset group type reads as the enum's zero value rather than as
        /// missing.
        /// </summary>
        private PAGroupMembershipType groupType;

        #region Properties
        /// <summary>
        /// Identifies the selected group.
        /// </summary>
        public int? GroupId
        {
            get { return this.groupId; }
            set { this.groupId = value; }
        }

        /// <summary>
        /// Identifies the selected group type.
        /// </summary>
        public PAGroupMembershipType GroupType
        {
            get { return this.groupType; }
            set { this.groupType = value; }
        }
        #endregion

        #region Method overrides
        /// <summary>
        /// Clones the <see cref="ParameterGroup" /> object.
        /// </summary>
        /// <returns></returns>
        public override ReportParameter Clone() { return null; }

        /// <summary>
        /// Generates a list of report parameters that refelcts the current state of the implementing <see cref="ReportParameter"/> object.
        /// </summary>
        /// <returns></returns>
        public override List<KeyValuePair<string, object>> GenerateParameterList() { return null; }
        #endregion
    }
}
