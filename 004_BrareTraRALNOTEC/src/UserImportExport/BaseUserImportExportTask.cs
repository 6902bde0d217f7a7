/*
 * Abstract PATask base that adds settable integer Id and FieldId properties.
 */
using BrareTra.RALNOTEC.Tasks;

namespace BrareTra.RALNOTEC.UserImportExport
{
	public abstract class BaseUserImportExportTask : PATask
	{
		public int Id { get; set; }

		public int FieldId { get; set; }
	}
}
