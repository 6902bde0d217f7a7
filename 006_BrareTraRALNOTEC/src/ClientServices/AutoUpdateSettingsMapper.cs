using AutoMapper;
using BrareTra.RALNOTEC.Common;

namespace BrareTra.RALNOTEC.ClientServices
{
    /// <summary>
    /// Maps a <see cref="BrareTra.RALNOTEC.Models.AutoUpdateSettings"/> to an <see cref="AutoUpdateSettings"/>.
    /// </summary>
    public class AutoUpdateSettingsMapper : BaseModelMapper<AutoUpdateSettings, BrareTra.RALNOTEC.Models.AutoUpdateSettings>
    {
        #region Static Constructor

        /// <summary>
        /// Statically sets up the class.
        /// </summary>
        static AutoUpdateSettingsMapper()
        {
            // This map runs from the stored AutoUpdateSettings record to the returned model and is
            // registered once, on first use of this type. UserName is excluded, so a mapped model
            // carries no user name from the record and anything that needs one must set it after
            // mapping. Both mapping overrides here have empty bodies, so only this registration
            // shapes the result.
            SafeMapper.CreateMap<BrareTra.RALNOTEC.Models.AutoUpdateSettings, AutoUpdateSettings>()
                .ForMember(x => x.UserName, o => o.Ignore());
        }

        #endregion Static Constructor

        #region Overrides of BaseModelMapper<AutoUpdateSettings,AutoUpdateSettings>

        /// <summary>
        /// Called to map to the domain model (back to Entity Framework).
        /// </summary>
        /// <param name="existingDomain">The EF domain to be updated.</param>
        /// <param name="model">The model being updated in the domain.</param>
        public override void MapToDomain(BrareTra.RALNOTEC.Models.AutoUpdateSettings existingDomain, AutoUpdateSettings model)
        {

        }

        /// <summary>
        /// Called to map to the model from EF for Mvc.
        /// </summary>
        /// <param name="existingModel">The MVC Model</param>
        /// <param name="domainModel">The EF domain to be updated.</param>
        public override void MapToModel(AutoUpdateSettings existingModel, BrareTra.RALNOTEC.Models.AutoUpdateSettings domainModel)
        {
        }

        #endregion Overrides of BaseModelMapper<AutoUpdateSettings,AutoUpdateSettings>
    }
}
