/*
 * Declares a view model for XML job exporters that adds no fields to the base settings and reports
 * its exporter kind as PAJobExporterType.JobXmlFileExporter.
 */
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Exceptions;
using BrareTra.RALNOTEC.JobExport;
using BrareTra.RALNOTEC.Localization;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Services;
using BrareTra.RALNOTEC.Web.ViewModels.ImportExport;
using BrareTra.Web.Infrastructure;


namespace BrareTra.RALNOTEC.Web.ViewModels.JobExport {
	public class JobXmlFileExporterViewModel : BaseJobExporterViewModel {

		public override PAJobExporterType ExporterType {
			get { return PAJobExporterType.JobXmlFileExporter; }
		}

	}
}
