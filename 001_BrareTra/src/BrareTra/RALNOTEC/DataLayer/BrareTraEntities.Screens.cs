using System.Data.Entity;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// The sets of the admin site's screens (issues 9-10), on the tables of BrareTra.sql.
    /// </summary>
    public partial class BrareTraEntities
    {
        public virtual DbSet<Models.TransactionCode> TransactionCodes { get; set; }
        public virtual DbSet<Models.CustomField> CustomFields { get; set; }
        public virtual DbSet<Models.CustomFieldValue> CustomFieldValues { get; set; }
    }
}
