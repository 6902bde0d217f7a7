using BrareTra.RALNOTEC.Models;
using System.Collections.Generic;

namespace BrareTra.RALNOTEC.DataLayer
{
	/// <summary>
	/// Stores the reports that belong to one document, found by documentId.
	/// </summary>
	public interface ICannedReportRepository
	{
		/// <summary>
		/// Count all reports in a document.
		/// </summary>
		/// <param name="documentId">ID of document we are counting reports for</param>
		/// <returns>Total count of reports for the document</returns>
		int CountReportsForDocument(int documentId);
		/// <summary>
		/// Add a report to a document.
		/// </summary>
		/// <param name="toCreate">CannedReport object to be added to the document</param>
		void Create(CannedReport toCreate);

		/// <summary>
		/// Delete a report.
		/// </summary>
		/// <param name="toDelete">Reports to be deleted.</param>
		void Delete(int toDelete);

		/// <summary>
		/// Get a report.
		/// </summary>
		/// <param name="reportId">ID of report to retrieve</param>
		CannedReport Get(int reportId);

		/// <summary>
		/// Get a single report by name.
		/// </summary>
		/// <param name="name">Name of report to retrieve</param>
		CannedReport Get(string name);

		/// <summary>
		/// Updates information for an existing report.
		/// </summary>
		/// <param name="toUpdate">CannedReport object for report we are updating</param>
		void Update(CannedReport toUpdate);

		/// <summary>
		/// List all reports in a document.
		/// </summary>
		/// <param name="documentId">ID of document to retrieve reports from</param>
		/// <returns>List of CannedReport objects</returns>
		List<CannedReport> ListReportsForDocument(int documentId);
	}
}
