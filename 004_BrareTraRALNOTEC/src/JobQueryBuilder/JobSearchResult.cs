using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Diagnostics.CodeAnalysis;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
    /// <summary>
    /// Wraps one row of query results keyed by result key. The dictionary is stored as given, not
    /// copied.
    /// </summary>
    public class JobSearchResult
    {
        private readonly Dictionary<string, object> _dataDictionary;

        /// <summary>
        /// Create a new instance of <see cref="JobSearchResult"/>
        /// </summary>
        public JobSearchResult(Dictionary<string, object> data)
        {
            _dataDictionary = data;
        }

        /// <summary>
        /// The current row of a job query's reader, keyed by column name.
        /// </summary>
        internal JobSearchResult(IDataRecord record)
            : this(Enumerable.Range(0, record.FieldCount).ToDictionary(record.GetName, i => record.IsDBNull(i) ? null : record.GetValue(i)))
        {
        }

        ///<summary>Indexer to allow accessing arbitrary result data.</summary>
        /// <param name="key">Result key to access. Often a <see cref="PAJobFieldIndex"/> name.</param>
        public object this[string key]
        {
            get
            {
                // Throws KeyNotFoundException for a missing key. Use TryGetValue when a key may be
                // absent.
                return _dataDictionary[key];
            }
        }

        /// <summary>Gets the ID of the job.</summary>
        public int? JobId
        {
            // The job queries return it as JobId (an integer column of SQLite comes as a long).
            get { object value; return TryGetValue("JobId", out value) && value != null ? Convert.ToInt32(value) : (int?)null; }
        }



        /// <summary>Gets the value of the chosen paper size units.</summary>
        public int? PaperSizeUnits
        {
            get;
        }

        /// <summary>
        /// Return a value from the results data by key string.
        /// </summary>
        /// <param name="columnKey">Index of the data to access.</param>
        /// <param name="value">Parameter that will be set to data value for key if the result exists.</param>
        /// <returns>Whether or not the key was found in the sequence.</returns>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1021:AvoidOutParameters",
            Justification = "This is a helper method")]
        public bool TryGetValue<T>(string columnKey, out T value)
        {
            object valObj;
            bool success = TryGetValue(columnKey, out valObj);
            // The cast throws InvalidCastException if the stored value is not a T. A missing key
            // gives default(T) and false.
            value = success ? (T)valObj : default(T);
            return success;
        }

        /// <summary>
        /// Return a value from the results data by key string.
        /// </summary>
        /// <param name="columnKey">Index of the data to access.</param>
        /// <param name="value">Parameter that will be set to data value for key if the result exists.</param>
        /// <returns>Whether or not the key was found in the sequence.</returns>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", Justification = "This is a helper method")]
        public bool TryGetValue(string columnKey, out object value)
        {
            value = null;
            // A null or empty key returns false without a lookup, since Dictionary would throw on
            // null.
            return !String.IsNullOrEmpty(columnKey) && _dataDictionary.TryGetValue(columnKey, out value);
        }
    }
}
