using System.Text;
namespace BrareTra.RALNOTEC.JobQueryBuilder
{
    /// <summary>
    /// Supplies a FROM fragment together with the column it serves.
    /// </summary>
    interface IFrom
    {
        StringBuilder GetFrom();
        Column Column { get; }
        // The table the column is read from.
        Table TableType { get; }
    }
}
