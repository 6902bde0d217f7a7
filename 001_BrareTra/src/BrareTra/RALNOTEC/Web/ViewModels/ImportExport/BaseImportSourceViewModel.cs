/*
 * Abstract base for import source screen models; each subclass fixes its import source type
 * through the read-only SourceType.
 */
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Models;
using System.Web;

namespace BrareTra.RALNOTEC.Web.ViewModels.ImportExport
{
	public abstract class BaseImportSourceViewModel
	{
        public abstract PAImportSourceType SourceType { get; }

        protected BaseImportSourceViewModel()
		{
		}
	}
}
