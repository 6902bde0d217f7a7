/*
 * Maps in both directions between the Printer domain model and ConnectionSettingsViewModel. The
 * static constructor registers both maps once per type, before any instance is used, and picks the
 * address fields by connection type.
 */
using System.Web;
using BrareTra.RALNOTEC.Common;
using AutoMapper;
using BrareTra.RALNOTEC.Models;
using System.Linq.Expressions;

namespace BrareTra.RALNOTEC.Web.ViewModels.Printer
{
    public class ConnectionSettingsMapper : BaseModelMapper<ConnectionSettingsViewModel, BrareTra.RALNOTEC.Models.Printer>
    {
        static ConnectionSettingsMapper()
        {
            // For IP and IPP_Port9100 printers, IpAddress is the printer's own Host and DeviceName
            // is empty. For any other type, IpAddress is the print server's Host (empty when there
            // is no server) and DeviceName comes from UncPath.
            SafeMapper.CreateMap<BrareTra.RALNOTEC.Models.Printer, ConnectionSettingsViewModel>()
                .ForMember(m => m.IpAddress, opt => opt.MapFrom(src =>
                    (src.ConnectionType == PAPrintConnectType.IP || src.ConnectionType == PAPrintConnectType.IPP_Port9100)
                    ? src.Host
                    : (src.PrintServer == null ? string.Empty : src.PrintServer.Host)))
                    .ForMember(m => m.UncPath, opt => opt.MapFrom(src => src.PrintProcessorPath))
                    .ForMember(m => m.DeviceName, opt => opt.MapFrom(src => (src.ConnectionType != PAPrintConnectType.IP && src.ConnectionType != PAPrintConnectType.IPP_Port9100) ? src.UncPath : string.Empty))
                    .ForMember(d => d.Host, opt => opt.MapFrom(man => man.Host))
                    .ForMember(d => d.Port, opt => opt.MapFrom(man => man.Port));

            // The reverse map configures only DeviceName, Host and Port explicitly; any other
            // members are left to the mapper's default behaviour.
            SafeMapper.CreateMap<ConnectionSettingsViewModel, BrareTra.RALNOTEC.Models.Printer>()
                .ForMember(m => m.DeviceName, opt => opt.MapFrom(man => man.DeviceName))
                .ForMember(m => m.Host, opt => opt.MapFrom(man => man.Host))
                .ForMember(m => m.Port, opt => opt.MapFrom(man => man.Port));
        }

        public ConnectionSettingsMapper()
        {
        }
    }
}
