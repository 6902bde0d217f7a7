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
            // The authentication type and license response are stored under other names in the
            // settings (ClientAuthenticate, LicenseViolationResponse).
            SafeMapper.CreateMap<Models.ClientSettings, ClientSettings>()
                .ForMember(x => x.AuthenticationType, opt => opt.MapFrom(src => src.ClientAuthenticate))
                .ForMember(x => x.LicenseResponse, opt => opt.MapFrom(src => src.LicenseViolationResponse));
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
