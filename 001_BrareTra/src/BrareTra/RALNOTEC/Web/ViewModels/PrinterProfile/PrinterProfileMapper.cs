/*
 * Registers mappings between the PrintProfile domain model and two view models: two-way with the
 * edit view model and one-way to a list item view model. Each mapper sets up its maps in a static
 * constructor, which the runtime runs once before the mapper type is first used, so the maps exist
 * before any mapping happens.
 */
namespace BrareTra.RALNOTEC.Web.ViewModels.PrinterProfile
{
    using BrareTra.RALNOTEC.Common;
    using BrareTra.RALNOTEC.Models;

    public class PrinterProfileMapper : BaseModelMapper<EditViewModel, PrintProfile>
    {
        static PrinterProfileMapper()
        {
            // Owner id and track option are read from the nested BasicRules, and the integer track
            // option is cast to a TokenTrackType enum value.
            SafeMapper.CreateMap<PrintProfile, EditViewModel>()
                .ForMember(vm => vm.OwnerId, m => m.MapFrom(p => p.BasicRules.OwnerId))
                .ForMember(vm => vm.TrackOption, m => m.MapFrom(p => (BrareTra.RALNOTEC.Models.Settings.TokenTrackType)p.BasicRules.TrackOption))
                .ForMember(vm => vm.BasicRules, m => m.MapFrom(p => p.BasicRules));

            // The reverse map casts the enum back to its integer value.
            SafeMapper.CreateMap<EditViewModel, PrintProfile>()
                .ForMember(p => p.PrintProfileId, m => m.MapFrom(vm => vm.PrintProfileId))
                .ForMember(p => p.TrackOption, m => m.MapFrom(vm => (int)vm.TrackOption))
                .ForMember(p => p.BasicRules, m => m.MapFrom(p => p.BasicRules));
        }

        public override void MapToDomain(PrintProfile existingDomain, EditViewModel model)
        {
        }

        public override void MapToModel(EditViewModel existingModel, PrintProfile domainModel)
        {
        }
    }

    public class ProfileListItemMapper : BaseModelMapper<ProfileListItemViewModel, PrintProfile>
    {
        static ProfileListItemMapper()
        {
            // Both costs are cast to decimal, and pricing is copied across unchanged.
            SafeMapper.CreateMap<PrintProfile, ProfileListItemViewModel>()
                .ForMember(vm => vm.ProfileName, m => m.MapFrom(d => d.ProfileName))
                .ForMember(vm => vm.BWCost, m => m.MapFrom(d => (decimal)d.BWCost))
                .ForMember(vm => vm.ColorCost, m => m.MapFrom(d => (decimal)d.ColorCost))
                .ForMember(vm => vm.Pricing, m => m.MapFrom(d => d.Pricing));
        }
    }

}
