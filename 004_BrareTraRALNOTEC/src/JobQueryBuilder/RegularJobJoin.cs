/*
 * Produces an INNER JOIN to the jobs table aliased j, matching j.accessid to @accessId and
 * j.applicationid to @applicationId. The text begins with a space so it can follow a FROM or
 * another join directly. Callers must bind both parameters on the command. Unlike the custom field
 * join, it adds no further condition.
 */
using System.Text;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Models.Enums;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
    /// <summary>
    /// Represents a regular join against the jobs table
    /// </summary>
    internal class RegularJobJoin : IJoin
    {
        /// <summary>
        /// The join type written into the clause; a different value here changes every join this
        /// class emits.
        /// </summary>
        private readonly string INNER_OUTER_CROSS_JOIN_KEYWORD = "INNER";

        public RegularJobJoin(Table table)
        {
            this.Table = table;
        }

        #region IJoin Members

        public StringBuilder GetJoin()
        {
            // A new builder on each call, so the returned text can be appended to or changed by
            // the caller without affecting later calls.
            StringBuilder sb = new StringBuilder(100);
            sb.Append(" ");
            sb.Append(this.INNER_OUTER_CROSS_JOIN_KEYWORD);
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

            return sb;
        }

        /// <summary>
        /// Stored for the IJoin contract; the generated text does not depend on it.
        /// </summary>
        public Table Table { get; private set; }

        #endregion
    }
}
