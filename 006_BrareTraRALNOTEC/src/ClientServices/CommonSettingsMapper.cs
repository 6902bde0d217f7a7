using AutoMapper;
using BrareTra.RALNOTEC.Common;

namespace BrareTra.RALNOTEC.ClientServices
{
    /// <summary>
    /// Mapper for <see cref="CommonSettings"/>.
    /// </summary>
    public class CommonSettingsMapper : BaseModelMapper<CommonSettings, BrareTra.RALNOTEC.Models.SystemSettings>
    {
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
