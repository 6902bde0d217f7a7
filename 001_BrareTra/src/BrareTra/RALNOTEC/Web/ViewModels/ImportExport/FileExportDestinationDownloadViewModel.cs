using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Web.ViewModels.JobExport;
using System.Web;
using System.Web.Mvc;

namespace BrareTra.RALNOTEC.Web.ViewModels.ImportExport
{
	/// <summary>
	/// Represents the location to export a custom file to on the local server
	/// </summary>
	public class FileExportDestinationDownloadViewModel : BaseExportCustomFileDestinationViewModel
	{
		/// <summary>
		/// Constructor for model
		/// </summary>
		public FileExportDestinationDownloadViewModel()
		{
		}

		/// <summary>
		/// Fixed to Download, which marks this destination as a file offered to the
		/// user for download.
		/// </summary>
		public override PAExportDestinationType DestinationType => PAExportDestinationType.Download;
	}
}
