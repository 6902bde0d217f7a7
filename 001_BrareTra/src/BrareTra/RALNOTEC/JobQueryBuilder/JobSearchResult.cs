using System.Collections.Generic;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
    public class JobSearchResult
    {
				private readonly Dictionary<string, object> _results;

				public JobSearchResult(Dictionary<string, object> data)
				{
				}

				public object this[string key]
				{
					get
					{
									return null;
					}
				}

				public int? JobId
				{
					get
					{
						// Both calls ignore the bool result; a missing key or a value of another
						// type reads as 0, so this getter never yields null.
						int value;
						TryGetValue(JobPlaceHolder.Column.JOBID, out value);
						return value;
					}
				}

				/// <summary>
				/// Get value of the specified type and returns true if value exist
				/// </summary>
				/// <typeparam name="T"></typeparam>
				/// <param name="columnKey"></param>
				/// <param name="value"></param>
				/// <returns></returns>
				public bool TryGetValue<T>(string columnKey, out T value)
				{
					object returnObj;
					var valueExist = _results.TryGetValue(columnKey, out returnObj);
					if (valueExist)
					{
						if (returnObj is T)
						{
							value = (T) returnObj;
							return true;
						}
						// The key is present, so this still reports true.
						value = default(T); // wrong type
						return true;
					}

					value = default(T);
					return false;
				}

				/// <summary>
				/// Get value of the specified type and returns true if value exist
				/// </summary>
				/// <param name="columnKey"></param>
				/// <param name="value"></param>
				/// <returns></returns>
				public bool TryGetValue(string columnKey, out object value)
				{
					object returnObj;
					var valueExist = _results.TryGetValue(columnKey, out returnObj);
					if (valueExist)
					{
						value = returnObj;
						return true;
					}

					value = null;
					return false;
				}

				public int? PaperSizeUnits
				{
					get
					{
						// Same as JobId: absent or wrongly typed units come back as 0, not null.
						int value;
						TryGetValue(JobPlaceHolder.Column.PAPERSIZEUNITS, out value);
						return value;
					}
				}
		}
}
