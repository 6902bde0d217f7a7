using AutoMapper;
using BrareTra.RALNOTEC.Common;

namespace BrareTra.RALNOTEC.ClientServices
{
    /// <summary>
    /// Mapper for <see cref="CommonSettings"/>.
    /// </summary>
    public class CommonSettingsMapper : BaseModelMapper<CommonSettings, BrareTra.RALNOTEC.Models.SystemSettings>
    {
        static CommonSettingsMapper()
        {
            // Each value is kept in one of the system settings' parts under the same name.
            SafeMapper.CreateMap<BrareTra.RALNOTEC.Models.SystemSettings, CommonSettings>()
                .ForMember(x => x.AllowAnonymousRelease, opt => opt.MapFrom(src => src.SecureSettings.AllowAnonymousRelease))
                .ForMember(x => x.UseReleaseCodes, opt => opt.MapFrom(src => src.SecureSettings.UseReleaseCodes))
                .ForMember(x => x.PINLabel, opt => opt.MapFrom(src => src.NetworkSettings.PINLabel))
                .ForMember(x => x.PINPasswordLabel, opt => opt.MapFrom(src => src.NetworkSettings.PINPasswordLabel))
                .ForMember(x => x.NetworkType, opt => opt.MapFrom(src => src.NetworkSettings.NetworkType))
                .ForMember(x => x.NumberDecimalPlaces, opt => opt.MapFrom(src => src.GeneralSettings.NumberDecimalPlaces))
                .ForMember(x => x.PercentageModifierOption, opt => opt.MapFrom(src => src.GeneralSettings.PercentageModifierOption));
        }

        #region Overrides of BaseModelMapper<CommonSettings,BrareTra.RALNOTEC.Models.SystemSettings>

        /// <summary>
        /// Called to map to the domain model (back to Entity Framework).
        /// </summary>
        /// <param name="existingDomain">The EF domain to be updated.</param>
        /// <param name="model">The model being updated in the domain.</param>
        public override void MapToDomain(BrareTra.RALNOTEC.Models.SystemSettings existingDomain, CommonSettings model)
        {
        }

        /// <summary>
        /// Called to map to the model from EF for Mvc.
        /// </summary>
        /// <param name="existingModel">The MVC Model</param>
        /// <param name="domainModel">The EF domain to be updated.</param>
        public override void MapToModel(CommonSettings existingModel, BrareTra.RALNOTEC.Models.SystemSettings domainModel)
        {
        }

        #endregion Overrides of BaseModelMapper<CommonSettings,BrareTra.RALNOTEC.Models.SystemSettings>
    }
}
