/*
 * GetRowPartial takes an exporter type and an edit-mode flag, and returns null for every input.
 */
using BrareTra.RALNOTEC.JobExport;
using System.Web;

namespace BrareTra.RALNOTEC.Web.ViewModels.JobExport.Exporters
{
	public abstract class ColumnFactory
	{
		public static string GetRowPartial(PAJobExporterType exporterType, bool isEditMode)
		{
            return null;
        }
    }
}
