using System.ComponentModel.DataAnnotations;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.WebResources.ImportExport;
using BrareTra.Web.Infrastructure;

namespace BrareTra.RALNOTEC.Web.ViewModels.ImportExport
{
    /// <summary>
    /// Import source for files the user uploads directly. It has no settings of its own beyond the
    /// base class.
    /// </summary>
    public class FileImportSourceUploadViewModel : BaseImportSourceViewModel
    {

        #region IImportSourceViewModel Members

        /// <summary>
        /// Gets the type of the source.
        /// </summary>
        /// <value>
        /// The type of the source.
        /// </value>
        public override PAImportSourceType SourceType
        {
            // The mapper factory resolves this model and its view from this value, so the two must
            // match.
            get { return PAImportSourceType.Upload; }
        }

        #endregion
    }
}
