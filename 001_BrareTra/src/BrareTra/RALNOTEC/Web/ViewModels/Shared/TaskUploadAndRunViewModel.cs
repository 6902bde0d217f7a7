using System.Collections.Generic;
using System.Web;

namespace BrareTra.RALNOTEC.Web.ViewModels.Shared
{
	/// <summary>
	/// Form model for uploading files and starting a task.
	/// </summary>
	public class TaskUploadAndRunViewModel
	{
		public string Name { get; set; }
		/// <summary>
		/// Defaults to true, so a form that omits the field still redirects.
		/// </summary>
		public bool Redirect { get; set; } = true;
		public int? TaskId { get; set; }
		public bool TaskRunning { get; set; } = false;
		public List<HttpPostedFileBase> UploadedFiles { get; set; }
		/// <summary>
		/// The one file of the upload dialog, run through the task's upload source.
		/// </summary>
		public HttpPostedFileBase File { get; set; }
	}
}
