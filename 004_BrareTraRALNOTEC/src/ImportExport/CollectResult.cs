using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.ImportExport
{
	/// <inheritdoc />
	public class CollectResult : ValidateResult
	{
		/// <summary>
		///	List of collected files
		/// </summary>
		public List<string> CollectedFiles { get; set; }
	}
}
