using System;
using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Resources;

namespace BrareTra.RALNOTEC.Web.ViewModels.Shared
{
		/// <summary>
		/// Holds the job search criteria.
		/// </summary>
		[System.ComponentModel.DataAnnotations.Schema.NotMapped]
		public class JobSearchCriteriaViewModel
		{
				/// <summary>
				/// The name of client.
				/// </summary>
				[Display(Name = "Client")]
				public string ClientName { get; set; }

				/// <summary>
				/// The name of the computer.
				/// </summary>
				[Display(Name = "Computer")]
				public string ComputerName { get; set; }

				/// <summary>
				/// The name of the mahchine.
				/// </summary>
				[Display(Name = "Machine")]
				public string MachineName { get; set; }

				/// <summary>
				/// The user caption if not known, excludes the user's identifier.
				/// </summary>
				[Display(Name = "User")]
				public string UserCaption { get; set; }

				/// <summary>
				/// The date range type.
				/// </summary>
				[Display(Name = "Date Range")]
				public PADateRangeType DateRangeType { get; set; }

				/// <summary>
				/// The date range start date.
				/// </summary>
				[DataType(DataType.DateTime)]
				public DateTime StartDate { get; set; }

				/// <summary>
				/// The date range end date.
				/// </summary>
				[DataType(DataType.DateTime)]
				public DateTime EndDate { get; set; }

				/// <summary>
				/// The minimum page count.
				/// </summary>
				[Display(Name = "Minimum Pages")]
				public int? MinimumPages { get; set; }

				/// <summary>
				/// The maximum page count. 
				/// </summary>
				[Display(Name = "Maximum Pages")]
				public int? MaximumPages { get; set; }

				/// <summary>
				/// The name of document.
				/// </summary>
				[Display(Name = "Document")]
				public string DocumentName { get; set; }

				/// <summary>
				/// The client's IP.
				/// </summary>
				[Display(Name = "Client IP")]
				public string ClientIP { get; set; }

				/// <summary>
				/// The computers department if not known, excludes the department's identifier.
				/// </summary>
				[Display(Name = "Department")]
				public string ComputerCaption { get; set; }

				/// <summary>
				/// The unique identifier of the management view.
				/// </summary>
				public int? ManagementViewId { get; set; }

				/// <summary>
				/// The search criteria for the custom fields.
				/// </summary>
				public IEnumerable<JobCustomFieldSearchCriteriaViewModel> JobCustomFieldSearchCriteria { get; set; }

				/// <summary>
				/// Returns true if no criteria has been selected.
				/// </summary>
				public bool IsDefault()
				{
						// DateRangeType, StartDate, EndDate and ComputerCaption are not checked,
						// so a changed date range or department alone still counts as default.
						// JobCustomFieldSearchCriteria must be non-null here or the query throws.
						bool isDefault =
								string.IsNullOrEmpty(ClientName) &&
								string.IsNullOrEmpty(ComputerName) &&
								string.IsNullOrEmpty(MachineName) &&
								string.IsNullOrEmpty(UserCaption) &&								
								MinimumPages == null &&
								MaximumPages == null &&
								string.IsNullOrEmpty(DocumentName) &&
								string.IsNullOrEmpty(ClientIP) &&
								!ManagementViewId.HasValue &&
								!(from c in JobCustomFieldSearchCriteria where c.HasCriteria || c.HasChildCriteria select c).Any();
						return isDefault;
				}
		}
}
