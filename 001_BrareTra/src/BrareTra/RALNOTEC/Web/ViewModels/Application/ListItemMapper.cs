/*
 * Maps an Application domain record into a list row for display. It registers an AutoMapper map
 * from Application to ListItemViewModel and then calls the base MapToModel. Only this direction is
 * overridden.
 */
using System;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;
using AutoMapper;

namespace BrareTra.RALNOTEC.Web.ViewModels.Application
{
    public class ListItemMapper : BaseModelMapper<ListItemViewModel, Models.Application>
    {
        #region Public Methods

        #region Inherited Methods

        public override void MapToModel(ListItemViewModel existingModel, Models.Application domainModel)
        {
            // The tracking value is cast from int to PATrackOption. The modifiers follow the same
            // rule as the edit form: the stored fixed price is used only when the option is Fixed
            // and the price has a value, otherwise the result is 0.
            Mapper.CreateMap<Models.Application, ListItemViewModel>()
                .ForMember(opt => opt.ApplicationId, option => option.MapFrom(src => src.ApplicationId))
                .ForMember(opt => opt.ProcessName, option => option.MapFrom(src => src.ProcessName))
                .ForMember(opt => opt.TrackOption, option => option.MapFrom(src => (PATrackOption)src.TrackingOption))
                .ForMember(opt => opt.BWModifier, option => option.MapFrom(src => (decimal)(src.PrintBWPriceOption == PAPriceOption.Fixed ? src.PrintBWFixedPrice.HasValue ? src.PrintBWFixedPrice.Value : decimal.Zero : decimal.Zero)))
                .ForMember(opt => opt.ColorModifier, option => option.MapFrom(src => (decimal)(src.PrintColorPriceOption == PAPriceOption.Fixed ? src.PrintColorFixedPrice.HasValue ? src.PrintColorFixedPrice.Value : decimal.Zero : decimal.Zero)));
            base.MapToModel(existingModel, domainModel);
        }

        #endregion //Inherited Methods

        #endregion //Public Methods
    }
}
