/*
 * Defines a job column computed from bitwise flags, built from the same five values as an ordinary
 * column; ColumnDefinitions uses it for the ToFile column over j.[JobModeFlags].
 */
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
    /// <summary>
    /// Represents a column that calculates with bitwise flags.
    /// </summary>
    class FlagColumn : FunctionColumn
    {
        PAJobModeFlags _flag;

        public FlagColumn(Table table, string queryKey, Models.Enums.PAColumnType columnType, int priority, PAJobColumnAttributes attributes)
        {
            Table = table;
            QueryKey = queryKey;
            ColumnType = columnType;
            Priority = priority;
            Attributes = attributes;
        }
    }
}
