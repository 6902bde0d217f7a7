using System.ComponentModel.DataAnnotations;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.JobExport;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.WebResources.JobExport;
using BrareTra.Web.Infrastructure;
using JobFixedWidthFileExporterResx = BrareTra.RALNOTEC.WebResources.JobExport.JobFixedWidthFileExporter;


namespace BrareTra.RALNOTEC.Web.ViewModels.JobExport {
	/// <summary>
	/// Screen settings for the fixed-width text export. Adds only the row delimiter choice to the
	/// base.
	/// </summary>
	public class JobFixedWidthFileExporterViewModel : BaseJobExporterViewModel {

		public override PAJobExporterType ExporterType {
			get { return PAJobExporterType.FixedWidth; }
		}

		private string _CustomRowDelimiter;
		/// <summary>
		/// Needed only when RowDelimiterType is Custom. An empty value then fails with the
		/// RowDelimiterEmptyError resource message.
		/// </summary>
		[RequiredIf("RowDelimiterType", PAJobExportRowDelimiterType.Custom, false, ErrorMessageResourceType = typeof(JobFixedWidthFileExporterResx), ErrorMessageResourceName = "RowDelimiterEmptyError")]
		public string CustomRowDelimiter {
			get { return _CustomRowDelimiter; }
			set { _CustomRowDelimiter = value; }
		}

		/// <summary>
		/// Picks the row delimiter. Custom makes CustomRowDelimiter required.
		/// </summary>
		private PAJobExportRowDelimiterType _RowDelimiterType;
		public PAJobExportRowDelimiterType RowDelimiterType {
			get { return _RowDelimiterType; }
			set { _RowDelimiterType = value; }
		}
	}
}
