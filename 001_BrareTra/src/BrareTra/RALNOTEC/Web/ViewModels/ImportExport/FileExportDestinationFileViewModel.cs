/*
 * Marks an export destination view model as the File kind. It adds no members of its own:
 * everything else comes from the custom-file base class, and only DestinationType is overridden.
 */
using System.ComponentModel.DataAnnotations;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.ImportExport.Resources;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;
using BrareTra.RALNOTEC.WebResources.Validation;
using BrareTra.Web.Infrastructure;
using BrareTra.Web.Infrastructure.Validation;

namespace BrareTra.RALNOTEC.Web.ViewModels.ImportExport
{
    public class FileExportDestinationFileViewModel : BaseExportCustomFileDestinationViewModel
    {
        #region IExportDestinationViewModel Members

        /// <summary>
        /// Gets the type of the destination.
        /// </summary>
        /// <value>
        /// The type of the destination.
        /// </value>
        public override PAExportDestinationType DestinationType
        {
            // A constant that reads no state, so every instance reports File whatever else has
            // been set on it.
            get { return PAExportDestinationType.File; }
        }

        #endregion
    }
}
