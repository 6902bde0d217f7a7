/*
 * Converts printers between the data-layer Printer and the client Models.Printer, and registers
 * both directions once in a static constructor so the maps exist before any conversion runs.
 */
namespace BrareTra.RALNOTEC.ClientServices
{
    using AutoMapper;
    using BrareTra.RALNOTEC.Common;

    /// <summary>
    /// Used to convert between Printer and BrareTra.RALNOTEC.Models.Printer
    /// </summary>
    /// <remarks>Used to resolve ambiguity</remarks>
    public class PrinterMapper : BaseModelMapper<Printer, Models.Printer>
    {
        /// <summary>
        /// Client data never sets Id or IsVirtual, and the capability flags come from DuplexDevice
        /// and ColorDevice. Going out, the Device name and id are flattened onto the model, and the
        /// id and flags are cast to nullable types.
        /// </summary>
        static PrinterMapper()
        {
            // Printer - back from client
            SafeMapper.CreateMap<Models.Printer, Printer>()
                .ForMember(to => to.Id, from => from.Ignore())
                .ForMember(to => to.DuplexCapable, from => from.MapFrom(m => m.DuplexDevice))
                .ForMember(to => to.ColorCapable, from => from.MapFrom(m => m.ColorDevice))
                .ForMember(to => to.IsVirtual, from => from.Ignore());

            // Printer - to client
            SafeMapper.CreateMap<Printer, Models.Printer>()
                .ForMember(to => to.DeviceName, from => from.MapFrom(m => m.Device.DeviceName))
                .ForMember(to => to.DeviceId, from => from.MapFrom(m => (int?) m.Device.DeviceId))
                .ForMember(to => to.DuplexDevice, from => from.MapFrom(m => (bool?) m.DuplexCapable))
                .ForMember(to => to.ColorDevice, from => from.MapFrom(m => (bool?) m.ColorCapable));
        }
    }
}
