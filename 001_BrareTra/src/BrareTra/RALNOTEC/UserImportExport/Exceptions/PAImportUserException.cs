using System;

namespace BrareTra.RALNOTEC.UserImportExport.Exceptions
{
	/// <summary>
	/// A failure of the import or export run itself, which stops the run.
	/// </summary>
	public class PAImportExportException : Exception
	{
		public PAImportExportException(string message, Exception innerException = null) : base(message, innerException) { }
	}

	/// <summary>
	/// A user row that could not be processed; the importer counts it as a row error.
	/// </summary>
	public class PAImportUserException : Exception
	{
		public PAImportUserException(string message, Exception innerException = null) : base(message, innerException) { }
	}
}
