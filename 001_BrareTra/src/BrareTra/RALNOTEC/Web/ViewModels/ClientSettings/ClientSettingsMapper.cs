using AutoMapper;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;

// ReSharper disable CheckNamespace
namespace BrareTra.RALNOTEC.Web.ViewModels.ClientSettings
// ReSharper restore CheckNamespace
{
    /// <summary>
    /// Converts client settings between the stored record, which keeps option fields as ints, and
    /// the editing form, which uses the matching enums.
    /// </summary>
    public class ClientSettingsMapper : BaseModelMapper<ClientSettingsViewModel, BrareTra.RALNOTEC.Models.ClientSettings>
    {
        static ClientSettingsMapper()
        {
            // Each int is cast to its enum without a range check, so a stored value with no named
            // member reaches the form as a bare number.
            SafeMapper.CreateMap<RALNOTEC.Models.ClientSettings, ClientSettingsViewModel>()
                .ForMember(
                    d => d.ClientAuthenticate,
                    opt => opt.MapFrom(r => ((Enums.AuthenticationTypes) r.ClientAuthenticate)))
                .ForMember(
                    d => d.DisconnectedJobOption,
                    opt => opt.MapFrom(r => (Enums.DisconnectedJobOptions) r.DisconnectedJobOption))
                .ForMember(
                    d => d.BatchingMode,
                    opt => opt.MapFrom(r => (BrareTra.RALNOTEC.Common.Enums.BatchingMode) r.BatchingMode))
                .ForMember(
                    d => d.WaitForPageCount,
                    opt => opt.MapFrom(r => r.WaitForPageCount))
                .ForMember(
                    d => d.AutoUpdate,
                    opt => opt.MapFrom(r => r.AutoUpdate))
                ;
            // The reverse map writes each enum back as its underlying int, so enum member values
            // must stay fixed or stored records change meaning.
            SafeMapper.CreateMap<ClientSettingsViewModel, RALNOTEC.Models.ClientSettings>()
                .ForMember(
                    d => d.ClientAuthenticate,
                    opt => opt.MapFrom(r => ((int)r.ClientAuthenticate)))
                .ForMember(
                    d => d.DisconnectedJobOption,
                    opt => opt.MapFrom(r => ((int)r.DisconnectedJobOption)))
                .ForMember(
                    d => d.BatchingMode,
                    opt => opt.MapFrom(r => ((int)r.BatchingMode)))
                .ForMember(
                    d => d.AlwaysPopEarly,
                    opt => opt.MapFrom(r => r.AlwaysPopEarly));
        }
    }
}
