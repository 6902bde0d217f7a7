/*
 * Function column for a job-mode flag that only code inside the class can construct.
 */
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
    internal class FlagColumn : FunctionColumn
    {
        private PAJobModeFlags _flag;
        private FlagColumn() { }
    }
}
