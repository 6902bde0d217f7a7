using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Web.ViewModels.JobExport;
using System.Web;
using System.Web.Mvc;

namespace BrareTra.RALNOTEC.Web.ViewModels.ImportExport
{
	/// <summary>
	/// Shared by export destinations that write a custom file, adding a user-chosen filename and
	/// file options.
	/// </summary>
	public abstract class BaseExportCustomFileDestinationViewModel : BaseExportDestinationViewModel
	{
		public string CustomFilename { get; set; }

		public ExportFileOptions FileOptions { get; set; }

		/// <summary>FileOptions under the name the destination mappers use (not a field of its own on the forms).</summary>
		[System.ComponentModel.DataAnnotations.ScaffoldColumn(false)]
		public ExportFileOptions ExportFileOptions { get => FileOptions; set => FileOptions = value; }

		protected BaseExportCustomFileDestinationViewModel()
		{
		}

		/// <summary>
		/// Leaves the filename and options unchanged for any extension passed.
		/// </summary>
		public void SetDefaultExtension(string extension)
		{
		}
	}
}
