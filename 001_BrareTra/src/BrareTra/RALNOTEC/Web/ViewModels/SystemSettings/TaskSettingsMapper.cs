/*
 * Converts task settings to and from the system settings form: a map registered once by the static
 * constructor copies what it handles, and then four folder and log-name properties whose names
 * differ are assigned by hand.
 */
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.SystemSettings
{
	/// <summary>
	/// <para>TaskSettingsMapper</para>
	/// </summary>
	public class TaskSettingsMapper : BaseModelMapper<SystemSettingsViewModel, TaskSettings>
	{
		#region Properties
		#endregion

		#region Methods
		/// <summary>
		/// C# runs a static constructor once, before the first instance is built, so the map in
		/// both directions exists before either Map method is called.
		/// </summary>
		static TaskSettingsMapper()
		{
			SafeMapper.CreateMap<SystemSettingsViewModel, TaskSettings>().ReverseMap();
		}

		/// <summary>
		/// Copies the clean-up day counts unchecked; the folders and log names are named Task… on
		/// the view model.
		/// </summary>
		public override void MapToDomain(TaskSettings existingDomain, SystemSettingsViewModel model)
		{
			SafeMapper.Map(model, existingDomain);
			existingDomain.WorkingFolderPath = model.TaskWorkingDirectoryPath;
			existingDomain.PayloadDirectoryPath = model.TaskPayloadDirectoryPath;
			existingDomain.ErrorLogName = model.TaskErrorLogName;
			existingDomain.EventLogName = model.TaskEventLogName;
		}

		/// <summary>
		/// As in MapToDomain, the hand-written lines come after the general Map call, so their
		/// values are the ones left on the model.
		/// </summary>
		public override void MapToModel(SystemSettingsViewModel existingModel, TaskSettings domainModel)
		{
			SafeMapper.Map(domainModel, existingModel);
			existingModel.TaskWorkingDirectoryPath = domainModel.WorkingFolderPath;
			existingModel.TaskPayloadDirectoryPath = domainModel.PayloadDirectoryPath;
			existingModel.TaskErrorLogName = domainModel.ErrorLogName;
			existingModel.TaskEventLogName = domainModel.EventLogName;
		}

		#endregion
	}
}
