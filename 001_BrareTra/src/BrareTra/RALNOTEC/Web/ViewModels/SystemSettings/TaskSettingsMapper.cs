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
		/// Runs once per AppDomain, before the first use of this type, so the two-way map exists
		/// before any mapping call.
		/// </summary>
		static TaskSettingsMapper()
		{
			SafeMapper.CreateMap<SystemSettingsViewModel, TaskSettings>().ReverseMap();
		}

		/// <summary>
		/// Copies the day count unchecked; zero or negative values pass through as given.
		/// </summary>
		public override void MapToDomain(TaskSettings existingDomain, SystemSettingsViewModel model)
		{
			existingDomain.DataPurgeInDays = model.TaskSettingsDataPurgeInDays;
		}

		public override void MapToModel(SystemSettingsViewModel existingModel, TaskSettings domainModel)
		{
			existingModel.TaskSettingsDataPurgeInDays = domainModel.DataPurgeInDays;
		}

		#endregion
	}
}
