using AutoMapper;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;
using System.Linq;

namespace BrareTra.RALNOTEC.ClientServices
{
    /// <summary>
    /// Mapping from doman model to client model 
    /// </summary>
    public class ClientSettingsMapper : BaseModelMapper<ClientSettings, SystemSettings>
    {
        /// <summary>
        /// Class constructor
        /// </summary>
        static ClientSettingsMapper()
        {
            // The authentication type and license response are not read from the source settings.
            // Each is looked up by name as a static property on ApplicationSettings and read with
            // a null target, so a renamed member there fails only when the map runs.
            SafeMapper.CreateMap<Models.ClientSettings, ClientSettings>()
                .ForMember(x => x.AuthenticationType, opt => opt.MapFrom(src => typeof(ApplicationSettings).GetProperty(nameof(ClientSettings.AuthenticationType)).GetValue(null)))
                .ForMember(x => x.LicenseResponse, opt => opt.MapFrom(src => typeof(ApplicationSettings).GetProperty(nameof(ClientSettings.LicenseResponse)).GetValue(null)));
        }

        /// <summary>
        /// Map from model to domain object
        /// </summary>
        /// <param name="existingDomain">Domain model retrieved before</param>
        /// <param name="model">New model for update</param>
        public override void MapToDomain(SystemSettings existingDomain, ClientSettings model)
        {

        }

        /// <summary>
        /// Map from domain object to model
        /// </summary>
        /// <param name="existingModel">Model to update</param>
        /// <param name="domainModel">Domain model retrieved before</param>
        public override void MapToModel(ClientSettings existingModel, SystemSettings domainModel)
        {

        }
    }
}
