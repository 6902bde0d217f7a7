using System.Data.Entity;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// The companies a job merge imports into (table Company; key CompanyId by convention).
    /// </summary>
    public partial class BrareTraEntities
    {
        public virtual DbSet<BrareTra.RALNOTEC.Models.Company> Companies { get; set; }
    }
}
