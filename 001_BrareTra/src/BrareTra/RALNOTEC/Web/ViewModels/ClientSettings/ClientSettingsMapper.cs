using AutoMapper;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;

// ReSharper disable CheckNamespace
namespace BrareTra.RALNOTEC.Web.ViewModels.ClientSettings
// ReSharper restore CheckNamespace
{
    /// <summary>
    /// Converts client settings between the stored record and the editing form; the automatic
    /// update settings go to the form only (they are saved apart).
    /// </summary>
    public class ClientSettingsMapper : BaseModelMapper<ClientSettingsViewModel, BrareTra.RALNOTEC.Models.ClientSettings>
    {
        static ClientSettingsMapper()
        {
            // The stored record keeps the options as the same enums the form uses; a stored value
            // with no named member reaches the form as a bare number.
            SafeMapper.CreateMap<RALNOTEC.Models.ClientSettings, ClientSettingsViewModel>()
                .ForMember(
                    d => d.ClientAuthenticate,
                    opt => opt.MapFrom(r => r.ClientAuthenticate))
                .ForMember(
                    d => d.DisconnectedJobOption,
                    opt => opt.MapFrom(r => r.DisconnectedJobOption))
                .ForMember(
                    d => d.BatchingMode,
                    opt => opt.MapFrom(r => r.BatchingMode))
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
                    opt => opt.MapFrom(r => r.AlwaysPopEarly))
                .ForMember(d => d.AutoUpdate, opt => opt.Ignore());
        }
    }
}
