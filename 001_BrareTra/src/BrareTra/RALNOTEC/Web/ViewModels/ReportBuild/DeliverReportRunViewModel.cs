/*
 * Holds the form data for delivering a finished report run to an export destination. The typed
 * constructor checks the destination type and gets a matching destination view model from
 * ExportDestinationViewModelFactory. The parameterless constructor leaves the destination unset
 * until DestinationModel is assigned. Destination and DestinationModel expose the same field, as
 * do ReportRunId and ReportBuildId.
 */
using System;
using System.Collections.Generic;
using System.Web;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.ReportEngine;
using BrareTra.RALNOTEC.Web.Providers;
using BrareTra.RALNOTEC.Web.ViewModels.ImportExport;

namespace BrareTra.RALNOTEC.Web.ViewModels.ReportBuild
{
    public class DeliverReportRunViewModel
    {
        private string _reportDocumentName;
        private int _reportRunId;
        private BaseExportDestinationViewModel _destinationModel;

        public DeliverReportRunViewModel(PAExportDestinationType type)
        {
            // Enum.IsDefined rejects integers cast to the enum that match no named member, so the
            // factory is only called with a declared destination type.
            if(Enum.IsDefined(typeof(PAExportDestinationType), type) == false)
                throw new Exception("Invalid Export Desination Specified.");

            var factory = new ExportDestinationViewModelFactory();
            _destinationModel = factory.Create(type);
        }

        public DeliverReportRunViewModel()
        {
        }

        public BaseExportDestinationViewModel DestinationModel
        {
            get { return _destinationModel; }
            set { _destinationModel = value; }
        }

        /// <summary>
        /// The destination the build is delivered to (DestinationModel).
        /// </summary>
        public BaseExportDestinationViewModel Destination
        {
            get { return _destinationModel; }
        }

        /// <summary>
        /// The sender's notes on the delivery.
        /// </summary>
        public string Notes { get; set; }

        public PAExportDestinationType DestinationType
        {
            // Reads through the destination model, so DestinationModel must be set first; after
            // the parameterless constructor it stays null until assigned.
            get { return _destinationModel.DestinationType; }
        }

        public string ReportDocumentName
        {
            get { return _reportDocumentName; }
            set { _reportDocumentName = value; }
        }

        public int ReportRunId
        {
            get { return _reportRunId; }
            set { _reportRunId = value; }
        }

        /// <summary>
        /// The build delivered (ReportRunId).
        /// </summary>
        public int ReportBuildId
        {
            get { return _reportRunId; }
            set { _reportRunId = value; }
        }

        /// <summary>
        /// A new list is built on each read, so a caller changing it does not affect later reads.
        /// </summary>
        public List<PAExportDestinationType> ValidDestinationTypes { get { return new List<PAExportDestinationType>() { PAExportDestinationType.Email, PAExportDestinationType.NetworkFolder }; } }
    }
}
