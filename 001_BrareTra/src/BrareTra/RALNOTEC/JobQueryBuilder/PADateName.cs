/*
 * Calendar units, from day through year, in the job query builder namespace.
 */
namespace BrareTra.RALNOTEC.JobQueryBuilder
{
    enum PADateName
    {
        Day,
        Month,
        Quarter,
        Year
    }
}
