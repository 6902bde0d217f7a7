/*
 * Holds the data for the fixed-width exporter page: a row delimiter choice with its custom
 * delimiter text and the output file name. It also has read-only aliases and a link built from the
 * base UID for the ASP pages.
 */
using System.ComponentModel.DataAnnotations;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.JobExport;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.WebResources.JobExport;
using BrareTra.Web.Infrastructure;
using JobFixedWidthFileExporterResx = BrareTra.RALNOTEC.WebResources.JobExport.JobFixedWidthFileExporter;


namespace BrareTra.RALNOTEC.Web.ViewModels.JobExport {
	public class JobFixedWidthFileExporterViewModel : BaseJobExporterViewModel, JobExportViewModel {

		public override PAJobExporterType ExporterType {
			get { return PAJobExporterType.FixedWidth; }
		}

		private string _CustomRowDelimiter;
		/// <summary>
		/// RequiredIf ties this field to RowDelimiterType's Custom value and reports
		/// RowDelimiterEmptyError from the fixed-width resources.
		/// </summary>
		[RequiredIf("RowDelimiterType", PAJobExportRowDelimiterType.Custom, false, ErrorMessageResourceType = typeof(JobFixedWidthFileExporterResx), ErrorMessageResourceName = "RowDelimiterEmptyError")]
		public string CustomRowDelimiter {
			get { return _CustomRowDelimiter; }
			set { _CustomRowDelimiter = value; }
		}

		private PAJobExportRowDelimiterType _RowDelimiterType;
		public PAJobExportRowDelimiterType RowDelimiterType {
			get { return _RowDelimiterType; }
			set { _RowDelimiterType = value; }
		}

		// What the fixed width file pages (ASP Exporters/FixedWidthFile, FixedWidthFileEdit) show.
		public PAJobExportRowDelimiterType RowDelimeterType {
			get { return RowDelimiterType; }
		}

		/// <summary>
		/// The name of the file the export writes.
		/// </summary>
		public string FileName { get; set; }

		public int Uid {
			// The same value as UID, under the name the pages read.
			get { return UID; }
		}

		/// <summary>
		/// The page of the export's column widths (JobExport/ExporterColumnEdit).
		/// </summary>
		public string ExportReportUrl {
			// Built on each read from the current UID, so a UID of 42 gives
			// "/JobExport/ExporterColumnEdit?filter=42".
			get { return "/JobExport/ExporterColumnEdit?filter=" + UID; }
		}
	}
}
