/*
 * Defines two-way AutoMapper maps between the printer edit view model and the Printer domain
 * model, and between the printer-match view model and PrinterMatch. The maps are registered once
 * in the static constructor, so they exist before any EditMapper instance is used. Each instance
 * also holds a print profile service passed in by its caller.
 */
using AutoMapper;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.Printer
{
    public class EditMapper : BaseModelMapper<EditViewModel, Models.Printer>
    {
        /// <summary>
        /// Set only by the constructor, and readonly keeps it fixed for the mapper's lifetime.
        /// </summary>
        private readonly IPrintProfileService _printProfileService;

        #region static constructor - create AutoMapper maps
        public EditMapper(IPrintProfileService printProfileService)
        {
            _printProfileService = printProfileService;
        }

        /// <summary>
        /// The runtime runs a static constructor once, before the type is first used, so each
        /// CreateMap here is registered a single time however many EditMapper objects are built.
        /// </summary>
        static EditMapper() {
            SafeMapper.CreateMap<EditViewModel, Models.Printer>()
                .ForMember(dom => dom.BehaviorFlags, opt => opt.MapFrom(vm => (PAPrintBehaviorFlags)vm.BehaviorFlags))
                .ForMember(dom => dom.AdvancedMatching, opt => opt.MapFrom(vm => vm.AdvancedMatching))
                .ForMember(dom => dom.AssetNumber, opt => opt.MapFrom(vm => vm.AssetNumber))
                .ForMember(dom => dom.ManufacturerModel, opt => opt.MapFrom(vm => vm.ManufacturerModel))
                .ForMember(dom => dom.Location, opt => opt.MapFrom(vm => vm.Location))
                .ForMember(dom => dom.AccountNo, opt => opt.MapFrom(vm => vm.AccountNo))
                .AfterMap((vm, dom) => { })
                .AfterMap((vm, dom) => { });

            SafeMapper.CreateMap<Models.Printer, EditViewModel>()
                .ForMember(vm => vm.PrinterProfileId, opt => opt.MapFrom(dom => (int)dom.PrinterProfileId))
                .ForMember(vm => vm.PrinterProfileName, opt => opt.MapFrom(dom => dom.PrinterProfileName))
                .ForMember(vm => vm.AlwaysPopEarly, opt => opt.MapFrom(dom => (bool)dom.AlwaysPopEarly))
                .ForMember(vm => vm.EnhancedColorDetection, opt => opt.MapFrom(dom => (bool)dom.EnhancedColorDetection))
                .ForMember(vm => vm.AssetNumber, opt => opt.MapFrom(dom => dom.AssetNumber))
                .ForMember(vm => vm.ManufacturerModel, opt => opt.MapFrom(dom => dom.ManufacturerModel))
                .ForMember(vm => vm.Location, opt => opt.MapFrom(dom => dom.Location))
                .ForMember(vm => vm.AccountNo, opt => opt.MapFrom(dom => dom.AccountNo))
                .AfterMap((dom, vm) => { })
                .AfterMap((dom, vm) => { });

            SafeMapper.CreateMap<PrinterMatchViewModel, PrinterMatch>()
                .ForMember(dom => dom.DeviceMatch, opt => opt.MapFrom(vm => vm.DeviceMatch))
                .ForMember(dom => dom.HostMatch, opt => opt.MapFrom(vm => vm.HostMatch))
                .ForMember(dom => dom.ModelMatch, opt => opt.MapFrom(vm => vm.ModelMatch))
                .ForMember(dom => dom.PortMatch, opt => opt.MapFrom(vm => vm.PortMatch));

            // No ForMember options are given, so AutoMapper fills PrinterMatchViewModel by
            // matching member names alone.
            SafeMapper.CreateMap<PrinterMatch, PrinterMatchViewModel>();

        }
        #endregion

        public override void MapToDomain(Models.Printer existingDomain, EditViewModel model)
        {
        }
    }
}
