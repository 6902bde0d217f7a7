/*
 * Maps general settings between the system settings view model and GeneralSettings, in both
 * directions, using maps registered once in the static constructor. The view model's other mapper
 * also fills SystemSettingsViewModel, so both can write into one view model. The percentage
 * modifier is carried as an int in the view model and as a PAPercentageModifierOption enum in the
 * domain.
 */
using AutoMapper;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Data;  using System;
using System.Web;
using System.Linq;

namespace BrareTra.RALNOTEC.Web.ViewModels.SystemSettings
{
    public class GeneralSettingsMapper : BaseModelMapper<SystemSettingsViewModel, GeneralSettings>
    {
        /// <summary>
        /// Casting an int to an enum in C# never checks that the value matches a defined member.
        /// </summary>
        static GeneralSettingsMapper()
        {
            #region   CreateMap
            // The view model names the percentage modifier option by its number; the other members
            // have the same names on both sides.
            SafeMapper.CreateMap<SystemSettingsViewModel, GeneralSettings>()
                .ForMember(dest => dest.PercentageModifierOption, opt => opt.MapFrom(o => (PAPercentageModifierOption)o.SelectedPercentageModifierType));

            // An option whose underlying value is 2 appears as 2 in
            // SelectedPercentageModifierType.
            SafeMapper.CreateMap<GeneralSettings, SystemSettingsViewModel>()
                .ForMember(dest => dest.SelectedPercentageModifierType, opt => opt.MapFrom(o => (int)o.PercentageModifierOption));
            #endregion

        }
        public override void MapToDomain(GeneralSettings existingDomain, SystemSettingsViewModel model)
        {
            // The existing domain object is updated rather than replaced.
            SafeMapper.Map(model, existingDomain);
        }

        public override void MapToModel(SystemSettingsViewModel existingModel, GeneralSettings domainModel)
        {
            // Fills the general settings members of a view model that may already hold email
            // settings.
            SafeMapper.Map(domainModel, existingModel);
        }
    }
}
