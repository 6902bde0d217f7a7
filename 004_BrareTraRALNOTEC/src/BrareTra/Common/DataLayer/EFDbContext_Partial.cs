namespace BrareTra.Common.DataLayer
{
    using System.Data.Entity;

    internal partial class EFDbContext : DbContext
    {
    }
}
