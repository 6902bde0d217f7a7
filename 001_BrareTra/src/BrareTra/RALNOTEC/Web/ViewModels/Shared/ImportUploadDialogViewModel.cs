namespace BrareTra.RALNOTEC.Web.ViewModels.Shared
{
	/// <summary>
	/// The upload dialog of a stored import: the file's columns and the import it runs.
	/// </summary>
	public class ImportUploadDialogViewModel
	{
		public string Column1Enumeration { get; set; }
		public string Column2Enumeration { get; set; }
		public int ImporterId { get; set; }
	}
}
