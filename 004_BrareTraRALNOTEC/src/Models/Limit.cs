using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations.Schema;

namespace BrareTra.RALNOTEC.Models
	{
	/// <summary>
	/// Settings for one limit under a basic rule; StopJob does not depend on any stored value.
	/// </summary>
	public class Limit
		{
		public int LimitId
			{
			get;
			set;
			}

		public int BasicRuleId
			{
			get;
			set;
			}

		public PALimitType LimitType
			{
			get;
			set;
			}

		public string Title
			{
			get;
			set;
			}

		public string Message
			{
			get;
			set;
			}

		public decimal Value
			{
			get;
			set;
			}

		/// <summary>
		/// A network copier audit terminal's limit: the sheets allowed (limit) in each period of days (period).
		/// </summary>
		public int limit
			{
			get;
			set;
			}

		public int period
			{
			get;
			set;
			}

		public bool StopJob
			{
			// always stop job
			get
				{
				return (true);
				}

			// Assigned values are discarded, so a loaded or deserialized limit still reports true.
			set
				{
				}
			}

		public Limit Clone()
			{
			return (null);
			}

		public bool Evaluate(JobCalculations calcs, bool forStop = false)
			{
			return (true);
			}

		public ValidateResult Validate()
			{
			return (null);
			}
		}
	}
