/*
 * Converts between the application edit form and the Application domain record by registering
 * AutoMapper maps with per-member rules, then handing off to the base mapper's MapToDomain or
 * MapToModel. The form's track option and BW/color modifiers become the domain's price options and
 * fixed prices, and the basic-rule setting becomes behavior flags. Each call registers its map
 * again before the base call, so the same rules are in place every time the base method runs.
 */
using BrareTra.RALNOTEC;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;
using AutoMapper;

namespace BrareTra.RALNOTEC.Web.ViewModels.Application
{
    public class ApplicationMapper : BaseModelMapper<EditViewModel, Models.Application>
    {
        #region Private Variables
        private Common.BasicRuleMapper BasicRuleMap;
        private Common.CostModifierMapper CostModifierMap;
        #endregion //Private Variables

        #region Constructor

        public ApplicationMapper()
        {
        }

        #endregion //Constructor

        #region Public Methods

        #region Inherited Methods

        public override void MapToDomain(Models.Application existingDomain, EditViewModel model)
        {
            // Worked values: TrackOption NotTracked or Tracked sets both price options to NotUsed
            // whatever the modifiers are. For any other option, BWModifier 0 gives NoCharge with
            // fixed price 0, and 2.50 gives Fixed with fixed price 2.50. Behavior is
            // IgnoreBasicRules when BasicRule is null or its IgnoreBasicCost is true, otherwise
            // None.
            Mapper.CreateMap<EditViewModel, Models.Application>()
                .ForMember(opt => opt.TrackingOption, option => option.MapFrom(src => (int)src.TrackOption))
                .ForMember(opt => opt.PrintBWPriceOption, option => option.MapFrom(src => src.TrackOption == PATrackOption.NotTracked || src.TrackOption == PATrackOption.Tracked ? PAPriceOption.NotUsed : (src.BWModifier == decimal.Zero ? PAPriceOption.NoCharge : PAPriceOption.Fixed)))
                .ForMember(opt => opt.PrintBWFixedPrice, option => option.MapFrom(src => src.BWModifier == decimal.Zero ? decimal.Zero : src.BWModifier))
                .ForMember(opt => opt.PrintColorPriceOption, option => option.MapFrom(src => src.TrackOption == PATrackOption.NotTracked || src.TrackOption == PATrackOption.Tracked ? PAPriceOption.NotUsed : (src.ColorModifier == decimal.Zero ? PAPriceOption.NoCharge : PAPriceOption.Fixed)))
                .ForMember(opt => opt.PrintColorFixedPrice, option => option.MapFrom(src => src.ColorModifier == decimal.Zero ? decimal.Zero : src.ColorModifier))
                .ForMember(opt => opt.Behavior, option => option.MapFrom(src => src.BasicRule == null ? PAAppBehaviorFlags.IgnoreBasicRules : src.BasicRule.IgnoreBasicCost ? PAAppBehaviorFlags.IgnoreBasicRules : PAAppBehaviorFlags.None));
            base.MapToDomain(existingDomain, model);
        }

        public override void MapToModel(EditViewModel existingModel, Models.Application domainModel)
        {
            // In the reverse direction, a modifier shows the stored fixed price only when its
            // option is Fixed and the price has a value; otherwise it is 0. For example, NoCharge
            // with a stored 3.00 shows 0. UseBasicRule is true only when Behavior equals None
            // exactly, so any set flag gives false.
            Mapper.CreateMap<Models.Application, EditViewModel>()
                .ForMember(opt => opt.TrackOption, option => option.MapFrom(src => (PATrackOption)src.TrackingOption))
                .ForMember(opt => opt.BWModifier, option => option.MapFrom(src => (decimal)(src.PrintBWPriceOption == PAPriceOption.Fixed ? src.PrintBWFixedPrice.HasValue ? src.PrintBWFixedPrice.Value : decimal.Zero : decimal.Zero)))
                .ForMember(opt => opt.ColorModifier, option => option.MapFrom(src => (decimal)(src.PrintColorPriceOption == PAPriceOption.Fixed ? src.PrintColorFixedPrice.HasValue ? src.PrintColorFixedPrice.Value : decimal.Zero : decimal.Zero)))
                .ForMember(opt => opt.UseBasicRule, option => option.MapFrom(src => src.Behavior == PAAppBehaviorFlags.None ? true : false));
            base.MapToModel(existingModel, domainModel);
        }
        #endregion //Inherited Methods

        #endregion //Public Methods
    }
}
