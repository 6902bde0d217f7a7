using System.Collections.Generic;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
    /// <summary>
    /// Encapsulates the results of a query builder
    /// </summary>
    public class QueryBuilderResult
    {
				private string _query;
				private Dictionary<string, object> _parameters;

				/// <summary>
				/// Create a new QueryBuider result with associated parameters
				/// </summary>
				/// <param name="query"></param>
				/// <param name="parameters"></param>
				internal QueryBuilderResult(string query, Dictionary<string, object> parameters)
				{
				}

				/// <summary>
				/// The query using parameters
				/// </summary>
				public string Query
				{
					get
					{
									return null;
					}

					set
					{
					}
				}

				/// <summary>
				/// Associated parameters for the specified query
				/// </summary>
				public Dictionary<string, object> Parameters
				{
					get
					{
									return null;
					}

					set
					{
					}
				}
		}
}
