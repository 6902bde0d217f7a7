/*
 * Maps fixed-width exporter settings between the view model and the domain, adding the row
 * delimiter to the shared fields the base mapper copies. GetInstance creates one instance on first
 * use and shares it.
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
	public class JobFixedWidthFileExporterMapper : BaseJobExporterMapper<JobFixedWidthFileExporterViewModel, JobFixedWidthFileExporter> {
		private static JobFixedWidthFileExporterMapper _Instance;

		public static JobFixedWidthFileExporterMapper GetInstance() { return _Instance ?? (_Instance = new JobFixedWidthFileExporterMapper()); }

		#region Mapper Methods
		public override void MapToDomain(JobFixedWidthFileExporter existingDomain, JobFixedWidthFileExporterViewModel model) {
			// The base call copies the name and formats first, and the row delimiter fields
			// follow.
			base.MapToDomain(existingDomain, model);

			existingDomain.CustomRowDelimiter = model.CustomRowDelimiter;
			existingDomain.RowDelimiterType = model.RowDelimiterType;
		}

		public override void MapToModel(JobFixedWidthFileExporterViewModel existingModel, JobFixedWidthFileExporter domainModel) {
			base.MapToModel(existingModel, domainModel);

			existingModel.CustomRowDelimiter = domainModel.CustomRowDelimiter;
			existingModel.RowDelimiterType = domainModel.RowDelimiterType;
			// FileName flows only from the domain to the model. MapToDomain does not copy it, so
			// changes to it in the model are not saved through this mapper.
			existingModel.FileName = domainModel.FileName;

		}
		#endregion
	}
}
