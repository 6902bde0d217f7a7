using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.Helpers;
using BrareTra.RALNOTEC.Web.ViewModels.JobExport;
using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Web.Mvc;

namespace BrareTra.RALNOTEC.Web.ViewModels.ImportExport
{
	/// <summary>
	/// Screen model for a custom import source; its source type is always CustomService and is not
	/// settable.
	/// </summary>
	public class CustomImportSourceViewModel : BaseImportSourceViewModel
	{
		public CustomImportSourceViewModel() { }

		public override PAImportSourceType SourceType => PAImportSourceType.CustomService;
	}
}
