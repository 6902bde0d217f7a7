// Members the custom field CSV importer calls and no part declares (task log lines by kind, the
// CSV line/column parser, the linked value row's columns), written from their calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;

namespace BrareTra.RALNOTEC.Tasks
{
    public enum PATaskLoggerMessageType
    {
        Information,
        Error,
        Exception
    }

    public static class PATaskLoggerExtensions
    {
        /// <summary>
        /// Errors and exceptions go to the task's error log, the rest to its event log.
        /// </summary>
        public static void AddLine(this IPATaskLogger logger, string message, PATaskLoggerMessageType type = PATaskLoggerMessageType.Information)
        {
            if (type == PATaskLoggerMessageType.Information)
                logger.Event(message);
            else
                logger.Error(message);
        }

        public static void AddLine(this IPATaskLogger logger, Exception ex)
        {
            logger.Error(ex);
        }

        /// <summary>
        /// A task's own line goes to its logger.
        /// </summary>
        public static void AddLine(this IPATaskConcierge concierge, string message, PATaskLoggerMessageType type = PATaskLoggerMessageType.Information)
        {
            concierge.Logger.AddLine(message, type);
        }

    }
}

namespace BrareTra.RALNOTEC.Utils
{
    public static class CSVParser
    {
        /// <summary>
        /// Splits one line at the delimiter; a delimiter between escape characters is part of the
        /// column, and a doubled escape character stands for one.
        /// </summary>
        public static string[] ParseCSVString(string line, char delimiter, char escape)
        {
            var columns = new List<string>();
            var column = new StringBuilder();
            var escaped = false;
            for (var i = 0; i < line.Length; i++)
            {
                var c = line[i];
                if (c == escape)
                {
                    if (escaped && i + 1 < line.Length && line[i + 1] == escape) { column.Append(c); i++; }
                    else escaped = !escaped;
                }
                else if (c == delimiter && !escaped) { columns.Add(column.ToString()); column.Clear(); }
                else column.Append(c);
            }
            columns.Add(column.ToString());
            return columns.ToArray();
        }

        /// <summary>
        /// A blank column keeps the value it is given; any other text must convert to T, else it throws.
        /// </summary>
        public static void ParseValue<T>(string column, ref T value)
        {
            if (String.IsNullOrWhiteSpace(column))
                return;
            value = (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromInvariantString(column.Trim());
        }
    }
}

namespace BrareTra.RALNOTEC.CustomFieldImportExport
{
    /// <summary>
    /// Columns of a linked value row: entry type, field id, value field id.
    /// </summary>
    public enum PA5LinkedMSDDFields
    {
        LinkedMSDDEntryType = 0,
        LinkedMSDDEntryFieldID = 1,
        LinkedMSDDEntryValueFieldID = 2
    }
}
