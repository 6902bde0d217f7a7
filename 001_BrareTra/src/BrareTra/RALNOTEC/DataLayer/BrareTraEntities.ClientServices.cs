using System.Data.Entity;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// The tables the client web API's services read and write (table Computer).
    /// </summary>
    public partial class BrareTraEntities
    {
        public virtual DbSet<BrareTra.RALNOTEC.Models.Computer> Computers { get; set; }
    }
}
