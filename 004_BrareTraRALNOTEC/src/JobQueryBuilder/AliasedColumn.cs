/*
 * A column whose ResultKey renders "expression AS alias" for a select list. Global text columns
 * stored in the job table are qualified with the j alias and wrapped in ISNULL(...,''), so a NULL
 * reads as an empty string; e.g. Name "title" with alias "t" gives "ISNULL(j.title,'') AS t".
 * Every other column renders as "Name AS alias".
 */
using System;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Models.Enums;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
    /// <summary>
    /// Represents a column in a result set that has an alias applied to it
    /// </summary>
    internal partial class AliasedColumn : Column
    {
        /// <summary>
        /// Appended after " AS " in every branch of ResultKey.
        /// </summary>
        private readonly string _alias;

        /// <summary>
        /// Factory that wraps an existing column under the given alias.
        /// </summary>
        public static AliasedColumn CreateFromColumn(String alias, Column source)
        {
            return new AliasedColumn(alias, source);
        }

        public override string ResultKey
        {
            get
            {
                // The bit mask test requires the IsInJobTable flag to be set; other flags may be
                // set too.
                if ((this.ColType == PAColumnType.GlobalText) &&
                    ((this.JobAttributes & PAJobColumnAttributes.IsInJobTable) == PAJobColumnAttributes.IsInJobTable))
                {
                    return "ISNULL(j." + this.Name + ",'')" + " AS " + this._alias;
                }
                else if (ColType == PAColumnType.Datetime)
                {
                    return this.Name + " AS " + this._alias;
                }
                else
                {
                    return this.Name + " AS " + this._alias;
                }
            }
        }
    }
}
