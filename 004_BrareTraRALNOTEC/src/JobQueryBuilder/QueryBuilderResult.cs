/*
 * Holds a built SQL string and its named parameter values; only the builder's assembly can
 * construct it, while callers may replace either part through the setters.
 */
using System.Collections.Generic;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
    public class QueryBuilderResult
    {
        private string query;
        private Dictionary<string, object> parameters;
        internal QueryBuilderResult(string query, Dictionary<string, object> parameters)
        {
            this.query = query;
            this.parameters = parameters;
        }
        public string Query {
            set { query = value; }
            get => query;
        }
        public Dictionary<string, object> Parameters {
            get => parameters;
            set { parameters = value; }

        }
    }
}
