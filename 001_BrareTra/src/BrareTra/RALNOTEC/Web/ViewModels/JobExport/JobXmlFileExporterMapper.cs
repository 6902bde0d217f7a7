/*
 * Maps XML exporters with only the base mapper's shared fields, because it adds no overrides.
 * GetInstance creates one instance on first use and then returns that same one.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web.Mvc;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Helpers;
using BrareTra.RALNOTEC.JobExport;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.ViewModels.ImportExport;

namespace BrareTra.RALNOTEC.Web.ViewModels.JobExport {
	public class JobXmlFileExporterMapper : BaseJobExporterMapper<JobXmlFileExporterViewModel, JobXmlFileExporter> {
		internal static JobXmlFileExporterMapper _Instance;

		public static JobXmlFileExporterMapper GetInstance() { return _Instance ?? (_Instance = new JobXmlFileExporterMapper()); }
	}
}
