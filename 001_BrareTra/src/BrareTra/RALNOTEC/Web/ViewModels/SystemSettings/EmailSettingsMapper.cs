/*
 * Copies email server settings between the shared system settings view model and the
 * EmailServerSettings domain object, in both directions. The static constructor registers one map
 * per direction before either instance method runs, and each method writes into an object the
 * caller already holds.
 */
using AutoMapper;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;
using System;
using System.Web;

namespace BrareTra.RALNOTEC.Web.ViewModels.SystemSettings
{
    public class EmailSettingsMapper : BaseModelMapper<SystemSettingsViewModel, EmailServerSettings>
    {
        /// <summary>
        /// A static constructor runs once, before the type is first used, so both maps exist before
        /// any MapTo call.
        /// </summary>
        static EmailSettingsMapper()
        {
#region   CreateMap
            SafeMapper.CreateMap<SystemSettingsViewModel, EmailServerSettings>()
                 .ForMember(dest => dest.EmailServerPassword, opt => opt.MapFrom(o => o.EmailServerPassword))    ;

            SafeMapper.CreateMap<EmailServerSettings, SystemSettingsViewModel>()
                 .ForMember(dest => dest.EmailServerPassword, opt => opt.MapFrom(o => o.EmailServerPassword));
#endregion
        }
        public override void MapToDomain(EmailServerSettings existingDomain, SystemSettingsViewModel model)
        {
            // The view model is the source and existingDomain is updated in place.
            SafeMapper.Map(model, existingDomain);
        }

        public override void MapToModel(SystemSettingsViewModel existingModel, EmailServerSettings domainModel)
        {
            // Reverse direction: the domain values fill the caller's existing view model.
            SafeMapper.Map(domainModel, existingModel);
        }
    }
}
