/*
 * Copies the settings every job exporter shares between a view model and its domain exporter.
 * Derived mappers call these methods first and then copy their own fields.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web.Mvc;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Exceptions;
using BrareTra.RALNOTEC.Helpers;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.JobExport;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.ViewModels.ImportExport;

namespace BrareTra.RALNOTEC.Web.ViewModels.JobExport {
	public class BaseJobExporterMapper<TModel, TDomain> : BaseModelMapper<TModel, TDomain>
		where TModel : BaseJobExporterViewModel, new()
		where TDomain : BaseJobExporter, new() {

		#region Lock objects

		private static object lockObject = new object();

		#endregion


		public override void MapToDomain(TDomain existingDomain, TModel model) {
			// Only the name and the formats are written back. The domain's TaskId is left as it
			// was, so the UID held in the model cannot change it.
			existingDomain.Name = model.Name;
			existingDomain.DateFormat = model.DateFormat;
			existingDomain.TimeFormat = model.TimeFormat;
		}

		public override void MapToModel(TModel existingModel, TDomain domainModel) {
			existingModel.Name = domainModel.Name;
			existingModel.UID = domainModel.TaskId;
			existingModel.DateFormat = domainModel.DateFormat;
			existingModel.TimeFormat = domainModel.TimeFormat;
		}


	}
}
