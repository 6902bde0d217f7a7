/*
 * Produces an INNER JOIN to the jobs table aliased j, limited by the @accessId and @applicationId
 * parameters and by cfe.custom_fieldid equal to @custom_fieldid. The text begins with a space, so
 * it can be appended directly after a preceding FROM or join. The executing command must supply
 * all three parameters, and the surrounding query must define the cfe alias. Table is kept for the
 * IJoin contract; the generated text does not depend on it.
 */
using System.Text;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Models.Enums;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
    /// <summary>
    /// Represents a custom field join which limits to jobs that had been tagged with a given custom field
    /// </summary>
    internal class CustomFieldJobJoin : IJoin
    {
        public CustomFieldJobJoin(Table table)
        {
            this.Table = table;
            // Taken from the custom field column's attribute id at construction, not from the
            // table.
            this.CustomFieldId = PAColumnAttributes.CustomFieldId.ID;
        }

        #region IJoin Members

        public StringBuilder GetJoin()
        {
            // Each call builds a new string, so repeated calls return equal text.
            StringBuilder sb = new StringBuilder(150);
            sb.Append(" ");
            sb.Append("INNER");
            sb.Append(" ");
            sb.Append("JOIN");
            sb.Append(" ");
            sb.Append("jobs j");
            sb.Append(" ");
            sb.Append("ON");
            sb.Append(" ");
            sb.Append("j.accessid");
            sb.Append(" ");
            sb.Append("=");
            sb.Append(" ");
            sb.Append("@accessId");
            sb.Append(" ");
            sb.Append("AND");
            sb.Append(" ");
            sb.Append("j.applicationid");
            sb.Append(" ");
            sb.Append("=");
            sb.Append(" ");
            sb.Append("@applicationId");
            sb.Append(" ");
            sb.Append("AND");
            sb.Append(" ");
            sb.Append("cfe.custom_fieldid");
            sb.Append(" ");
            sb.Append("=");
            sb.Append(" ");
            // A parameter name only; its value must be bound on the command that runs the query.
            sb.Append("@custom_fieldid");

            return sb;
        }

        /// <summary>
        /// Stored from the constructor; GetJoin does not read it.
        /// </summary>
        public Table Table { get; private set; }

        #endregion

        public int CustomFieldId { get; private set; }
    }
}
