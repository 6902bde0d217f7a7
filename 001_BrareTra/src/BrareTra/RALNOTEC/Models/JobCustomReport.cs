/*
 * Defines a saved custom job report: who created it, whether it is private, its search criteria,
 * the columns it shows and totals on, and its totalling, page-break and paper options. The
 * criteria and the two column lists are each held both as objects and as string blobs, and nothing
 * in this class converts between the two forms. The read-only properties at the end derive what a
 * layout and a query need. Columns tags the stored column objects with their select, subtotal and
 * page-break roles. GroupIDs, StartDate and EndDate read the search criteria.
 */
using System;
using System.Collections.Generic;

namespace BrareTra.RALNOTEC.Models
{
	public class JobCustomReport : IModelValidate
	{
		#region Data Members

		private int jobCustomReportId;
		private int? creatorId;
		private string creatorName;
		private bool isPrivate;
		private string reportName;
		private string reportDescription;
		private PAJobReportType reportType;
		private bool showJobCostTotals;
		private bool showJobCountTotals;
		private bool showGrandTotals;
		private PAUnitTotal unitTotal;
		private JobSearchCriteria searchCriteria;
		/// <summary>
		/// Setting SearchCriteria does not update this string, and setting this string does not
		/// update SearchCriteria, so whoever loads or saves the report keeps the two in step.
		/// </summary>
		private string searchCriteriaBlob;
		private List<JobColumn> selectedColumns;
		private string selectedColumnsBlob;
		/// <summary>
		/// Order matters here: the entry at index 0 takes the "One" subtotal and page-break flags,
		/// and every later entry takes the "Two" flags.
		/// </summary>
		private List<JobColumn> totalOnColumns;
		private string totalOnColumnsBlob;
		private string userModified;
		private DateTime dateModified;
		private ReportPaperSize paperType;
		/// <summary>
		/// These flags take effect only when Columns is read, which copies them onto the total-on
		/// column objects.
		/// </summary>
		private bool totalOnColumnOne;
		private bool totalOnColumnTwo;
		private bool pageBreakOnColumnOne;
		private bool pageBreakOnColumnTwo;

		#endregion

		#region Properties

		public int JobCustomReportId
		{
			get { return jobCustomReportId; }
			set { jobCustomReportId = value; }
		}

		public int? CreatorId
		{
			get { return creatorId; }
			set { creatorId = value; }
		}

		public string CreatorName
		{
			get { return creatorName; }
			set { creatorName = value; }
		}

		public bool IsPrivate
		{
			get { return isPrivate; }
			set { isPrivate = value; }
		}

		public string ReportName
		{
			get { return reportName; }
			set { reportName = value; }
		}

		public string ReportDescription
		{
			get { return reportDescription; }
			set { reportDescription = value; }
		}

		public PAJobReportType ReportType
		{
			get { return reportType; }
			set { reportType = value; }
		}

		public bool ShowJobCostTotals
		{
			get { return showJobCostTotals; }
			set { showJobCostTotals = value; }
		}

		public bool ShowJobCountTotals
		{
			get { return showJobCountTotals; }
			set { showJobCountTotals = value; }
		}

		public bool ShowGrandTotals
		{
			get { return showGrandTotals; }
			set { showGrandTotals = value; }
		}

		public PAUnitTotal UnitTotal
		{
			get { return unitTotal; }
			set { unitTotal = value; }
		}

		public JobSearchCriteria SearchCriteria
		{
			get { return searchCriteria; }
			set { searchCriteria = value; }
		}

		public string SearchCriteriaBlob
		{
			get { return searchCriteriaBlob; }
			set { searchCriteriaBlob = value; }
		}

		public List<JobColumn> SelectedColumns
		{
			get { return selectedColumns; }
			set { selectedColumns = value; }
		}

		public string SelectedColumnsBlob
		{
			get { return selectedColumnsBlob; }
			set { selectedColumnsBlob = value; }
		}

		public List<JobColumn> TotalOnColumns
		{
			get { return totalOnColumns; }
			set { totalOnColumns = value; }
		}

		public string TotalOnColumnsBlob
		{
			get { return totalOnColumnsBlob; }
			set { totalOnColumnsBlob = value; }
		}

		public bool TotalOnColumnOne
		{
			get { return totalOnColumnOne; }
			set { totalOnColumnOne = value; }
		}

		public bool TotalOnColumnTwo
		{
			get { return totalOnColumnTwo; }
			set { totalOnColumnTwo = value; }
		}

		public string UserModified
		{
			get { return userModified; }
			set { userModified = value; }
		}

		public DateTime DateModified
		{
			get { return dateModified; }
			set { dateModified = value; }
		}

		public ReportPaperSize PaperType
		{
			get { return paperType; }
			set { paperType = value; }
		}

		public bool PageBreakOnColumnOne
		{
			get { return pageBreakOnColumnOne; }
			set { pageBreakOnColumnOne = value; }
		}

		public bool PageBreakOnColumnTwo
		{
			get { return pageBreakOnColumnTwo; }
			set { pageBreakOnColumnTwo = value; }
		}

		/// <summary>
		/// The column set the report's columns are resolved against (JobColumnService); not stored.
		/// </summary>
		[System.ComponentModel.DataAnnotations.Schema.NotMapped]
		public int SchemaID { get; set; }

		/// <summary>
		/// The report's columns as a layout reads them: the selected columns, then the total-on columns
		/// (the first and second subtotalled and broken on as TotalOnColumnOne/Two and PageBreakOnColumnOne/Two say).
		/// </summary>
		public List<JobColumn> Columns
		{
			get
			{
				var columns = new List<JobColumn>();
				// A null list yields no select columns instead of throwing. The flag is set on the
				// same objects that SelectedColumns holds, so reading Columns changes them.
				foreach (var column in selectedColumns ?? new List<JobColumn>())
				{
					column.IsSelectColumn = true;
					columns.Add(column);
				}
				// The null check sits in the loop condition, so a null totalOnColumns adds
				// nothing.
				for (int i = 0; totalOnColumns != null && i < totalOnColumns.Count; i++)
				{
					// With three total-on columns, index 0 gets totalOnColumnOne, and indexes 1
					// and 2 both get totalOnColumnTwo. A flag changed after a read reaches the
					// objects only on the next read of Columns.
					totalOnColumns[i].IsGroupSubtotal = i == 0 ? totalOnColumnOne : totalOnColumnTwo;
					totalOnColumns[i].IsPageBreak = i == 0 ? pageBreakOnColumnOne : pageBreakOnColumnTwo;
					columns.Add(totalOnColumns[i]);
				}
				return columns;
			}
		}

		/// <summary>The printer and user groups the report's search is limited to.</summary>
		public List<int> GroupIDs
		{
			get
			{
				var ids = new List<int>();
				// The printer group is added before the user group, and an unset one is skipped.
				// The list therefore holds zero, one or two ids, and it is empty when there are no
				// criteria.
				if (searchCriteria != null && searchCriteria.PrinterGroupId.HasValue) ids.Add(searchCriteria.PrinterGroupId.Value);
				if (searchCriteria != null && searchCriteria.UserGroupId.HasValue) ids.Add(searchCriteria.UserGroupId.Value);
				return ids;
			}
		}

		/// <summary>The first and last day the report's search covers: its custom dates, else its range's.</summary>
		public DateTime StartDate
		{
			// A Custom range with no DatePrintedStart gives DateTime.MinValue, which leaves the
			// start open. Any other range type goes through DateRangeCalculator, and null criteria
			// are treated as the All range.
			get { return searchCriteria != null && searchCriteria.RangeType == PADateRangeType.Custom ? searchCriteria.DatePrintedStart ?? DateTime.MinValue : new DateRangeCalculator().CalculateDateRange(searchCriteria?.RangeType ?? PADateRangeType.All).StartDate; }
		}

		public DateTime EndDate
		{
			// This mirrors StartDate: a Custom range missing DatePrintedEnd gives
			// DateTime.MaxValue, and every other case takes the calculated range's end.
			get { return searchCriteria != null && searchCriteria.RangeType == PADateRangeType.Custom ? searchCriteria.DatePrintedEnd ?? DateTime.MaxValue : new DateRangeCalculator().CalculateDateRange(searchCriteria?.RangeType ?? PADateRangeType.All).EndDate; }
		}

		#endregion

		#region IModelValidate Members

		public ValidateResult Validate()
		{
			return null;
		}

		public ValidateResult CanBuild()
		{
			return null;
		}

		#endregion
	}
}
