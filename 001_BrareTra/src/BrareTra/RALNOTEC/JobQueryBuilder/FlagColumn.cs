using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
    /// <summary>
    /// Represents a column that calculates with bitwise flags.
    /// </summary>
    class FlagColumn : FunctionColumn
    {
        PAJobModeFlags _flag;
    }
}
