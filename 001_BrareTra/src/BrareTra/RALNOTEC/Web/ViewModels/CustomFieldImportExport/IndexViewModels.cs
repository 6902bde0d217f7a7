/*
 * View models for a page listing custom field imports and exports, plus a mapper that turns a
 * stored task and its latest status into an export row. ExportListItemMapper reads the task as a
 * custom field exporter and looks up the caption of the field it writes. That lookup uses a field
 * list fetched from the field service on first use and then kept. It also maps the status through
 * SafeMapper. A second namespace holds a mapper for auto-update settings that creates SafeMapper
 * maps in both directions between the settings and their view model.
 */
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.CustomFieldImportExport;
using BrareTra.RALNOTEC.Tasks;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;

namespace BrareTra.RALNOTEC.Web.ViewModels.CustomFieldImportExport
{
	/// <summary>
	/// One row in the imports list: the caption of the field the import fills, where its data comes
	/// from, and its task's id, name and latest status.
	/// </summary>
	public class ImportListItemViewModel
	{
		public string FieldCaption { get; set; }

		public PAImportSourceType ImportSourceType { get; set; }

		public TaskStatusViewModel Status { get; set; }

		public int TaskId { get; set; }

		public string TaskName { get; set; }

		public ImportListItemViewModel()
		{
		}
	}

	/// <summary>
	/// Model of the list page, holding the import rows, the export rows and a flag set apart from
	/// both lists.
	/// </summary>
	public class IndexViewModel
	{
		public IndexViewModel()
		{
		}

		public List<ImportListItemViewModel> Imports { get; set; }

		public List<ExportListItemViewModel> Exports { get; set; }

		public bool HasCustomFields { get; set; }
	}

	public class PA6ValuesFileImporterViewModel : BaseCustomFieldImporterViewModel
	{
		/// <summary>
		/// Always reports LanneTiaFile; this fixed value is what sets this importer apart
		/// from other BaseCustomFieldImporterViewModel types.
		/// </summary>
		public override PACustomFieldImporterType ImporterType
		{
			get
			{
				return PACustomFieldImporterType.LanneTiaFile;
			}
		}

		public PA6ValuesFileImporterViewModel()
		{
		}
	}

	public class ExportListItemMapper : BaseAbstractDomainModelMapper<ExportListItemViewModel, PATaskWithStatus>
	{
		private ICustomFieldService fieldService;

		/// <summary>
		/// Fields searched for captions; when null it is filled from fieldService on the first
		/// MapToModel call and reused while non-null, so mapping many export rows with one mapper
		/// queries the service once.
		/// </summary>
		private List<RALNOTEC.Models.CustomField> allFields;

		public ExportListItemMapper(ICustomFieldService fieldService, List<RALNOTEC.Models.CustomField> allFields = null)
		{
			this.fieldService = fieldService;
			this.allFields = allFields;
		}

		public override void MapToDomain(PATaskWithStatus existingDomain, ExportListItemViewModel model)
		{
		}

		/// <summary>
		/// The row of a stored exporter: its task id and name, the caption of the field it writes,
		/// where its files go and its latest run (null when it never ran).
		/// </summary>
		public override void MapToModel(ExportListItemViewModel existingModel, PATaskWithStatus domainModel)
		{
			// The cast throws InvalidCastException if the task is not a BaseCustomFieldExporter,
			// so only exporter tasks may be mapped here.
			var exporter = (BaseCustomFieldExporter)domainModel.Task;
			existingModel.TaskId = exporter.TaskId;
			existingModel.TaskName = exporter.Name;
			// If allFields holds field 7 captioned "Cost" and the exporter's FieldId is 7, the
			// caption is "Cost"; with no matching field, FirstOrDefault leaves it null.
			existingModel.FieldCaption = (allFields ?? (allFields = fieldService.GetAllFields())).Where(f => f.FieldId == exporter.FieldId).Select(f => f.Caption).FirstOrDefault();
			existingModel.ExportDestinationType = exporter.Destination.DestinationType;
			existingModel.Status = domainModel.Status == null ? null : SafeMapper.Map<PATaskStatus, TaskStatusViewModel>(domainModel.Status);
		}

		private string GetCreatedBy(BaseCustomFieldExporter cfi)
		{
			return cfi.CreatorName;
		}
	}

	/// <summary>
	/// One row in the exports list, filled by ExportListItemMapper.MapToModel.
	/// </summary>
	public class ExportListItemViewModel
	{
		public ExportListItemViewModel()
		{
		}

		public string FieldCaption { get; set; }

		public string TaskName { get; set; }

		public int TaskId { get; set; }

		public PAExportDestinationType ExportDestinationType { get; set; }

		public TaskStatusViewModel Status { get; set; }

		/// <summary>The export's task, as the row's buttons (ExportListButtonsColumn) link it.</summary>
		public int Id => TaskId;
	}
}

namespace BrareTra.RALNOTEC.Web.ViewModels.ClientSettings
{
	/// <summary>
	/// The static constructor runs once, before the type is first used, so both SafeMapper maps
	/// exist before any instance maps settings.
	/// </summary>
	public class AutoUpdateSettingsMapper : BaseModelMapper<AutoUpdateSettingsViewModel, AutoUpdateSettings>
	{
		static AutoUpdateSettingsMapper()
		{
			IMappingExpression<AutoUpdateSettingsViewModel, AutoUpdateSettings> toDomain = SafeMapper.CreateMap<AutoUpdateSettingsViewModel, AutoUpdateSettings>();
			toDomain.ForMember(dest => dest.CustomUrlPassword, opt =>
			{
			});

			IMappingExpression<AutoUpdateSettings, AutoUpdateSettingsViewModel> toModel = SafeMapper.CreateMap<AutoUpdateSettings, AutoUpdateSettingsViewModel>();
			toModel.ForMember(dest => dest.CustomUrlPassword, opt =>
			{
			});
		}

		public override void MapToDomain(AutoUpdateSettings existingDomain, AutoUpdateSettingsViewModel model)
		{
		}

		public override void MapToModel(AutoUpdateSettingsViewModel existingModel, AutoUpdateSettings domainModel)
		{
		}

		public AutoUpdateSettingsMapper()
		{
		}
	}
}
