using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Web.ViewModels.JobExport;
using System.Web;
using System.Web.Mvc;

namespace BrareTra.RALNOTEC.Web.ViewModels.ImportExport
{
	/// <summary>
	/// Base class for export destination view model
	/// </summary>
	public abstract class BaseExportDestinationViewModel
	{
		/// <summary>
		/// The type of destination the export is written to.
		/// </summary>
		public abstract PAExportDestinationType DestinationType { get; }

		/// <summary>
		/// Protected so only concrete destinations are created; each must report its own
		/// destination type, which callers use to tell destinations apart.
		/// </summary>
		protected BaseExportDestinationViewModel()
		{
		}

		/// <summary>
		/// The export destination the form's settings describe; a kind a build can't be delivered to throws.
		/// </summary>
		public virtual IExportDestination CreateExportDestination()
		{
			throw new System.NotSupportedException("A report build can't be delivered to " + DestinationType + ".");
		}
	}
}
