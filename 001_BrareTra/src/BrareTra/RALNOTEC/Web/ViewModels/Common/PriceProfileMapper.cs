/*
 * Converts price profiles between the stored PriceProfile form and PriceProfileViewModel in both
 * directions. Scalar fields go through an AutoMapper configuration built inside each call, while
 * the per-size price overrides are rebuilt by hand: MapToModel calls MapSetSizeOverridesFromDomain
 * and MapToDomain calls MapSetSizeOverridesFromVM. Both look up the owner's paper sizes through
 * the optional IPaperSizeService and label each override with a name plus dimensions from
 * SetPaperSizeName. The service passed to a constructor is the only instance state the mapping
 * methods read, and MapToDomain marks every profile it writes as custom.
 */
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.DataLayer.Repositories;
using BrareTra.RALNOTEC.Web;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Collections.Generic;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.DataLayer.ObjectModel;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.ViewModels.PaperSize;

namespace BrareTra.RALNOTEC.Web.ViewModels.Common
{
    public class PriceProfileMapper : BaseModelMapper<PriceProfileViewModel, PriceProfile>
    {
        /// <summary>
        /// Optional. When null, MapSetSizeOverridesFromDomain yields one default
        /// SizeOverrideViewModel per stored override, while MapSetSizeOverridesFromVM calls Read on
        /// it without a check, so a mapper used for MapToDomain on a model with overrides needs a
        /// service.
        /// </summary>
        private IPaperSizeService _paperSizeService;
        private int _ownerId;
        private string _secondaryKey;

        /// <summary>
        /// Owner id and secondary key are kept in fields, but the mapping methods take the owner
        /// from the model or profile passed to them.
        /// </summary>
        public PriceProfileMapper(int ownerId, string secondaryKey = "", IPaperSizeService paperSizeService = null)
        {
            _paperSizeService = paperSizeService;
            _ownerId = ownerId;
            _secondaryKey = secondaryKey;
        }

        /// <summary>
        /// Leaves the owner id at 0 and the secondary key null.
        /// </summary>
        public PriceProfileMapper(IPaperSizeService paperSizeService = null)
        {
            _paperSizeService = paperSizeService;
        }

        /// <summary>
        /// Each mapping method builds its own local mapper configuration immediately before mapping,
        /// so no global static configuration is shared between calls.
        /// </summary>
        public override void MapToModel(PriceProfileViewModel existingModel, PriceProfile domainModel)
        {
            // Domain-to-view renames: PriceProfileId to ID, PriceProfileName to Name, SubPages and
            // MainPages to the two colour interval fields, and Prices to PriceProfilePrices.
            var mapper = new AutoMapper.MapperConfiguration(cfg =>
            {
                cfg.CreateMap<PriceProfile, PriceProfileViewModel>().ForMember(t => t.ID, option =>
                option.MapFrom(s => s.PriceProfileId))
                .ForMember(t => t.Name, option =>
                option.MapFrom(s => s.PriceProfileName))
                .ForMember(t => t.CurrencyName, option =>
                option.MapFrom(s => s.CurrencyName))
                .ForMember(t => t.CurrencyId, option =>
                option.MapFrom(s => s.CurrencyId))
                .ForMember(t => t.PriceModel, option =>
                option.MapFrom(s => s.PriceModel))
                .ForMember(t => t.ColorIntervalSub, option =>
                option.MapFrom(s => s.SubPages))
                .ForMember(t => t.ColorIntervalMain, option =>
                option.MapFrom(s => s.MainPages))
                .ForMember(t => t.PriceProfilePrices, option =>
                option.MapFrom(s => s.Prices));
            }).CreateMapper();
            
            // Updates the caller's existing view model in place instead of returning a new one.
            mapper.Map(domainModel, existingModel);
            // Replaces whatever override list the view model held with a list rebuilt from the
            // domain profile.
            existingModel.PriceProfileSizeOverrides = MapSetSizeOverridesFromDomain(domainModel);
        }

        public override void MapToDomain(PriceProfile existingDomain, PriceProfileViewModel model)
        {
            var mapper = new AutoMapper.MapperConfiguration(cfg =>
            {
                cfg.CreateMap<PriceProfileViewModel, PriceProfile>().ForMember(t => t.PriceProfileId, option =>
                option.MapFrom(s => s.ID))
                .ForMember(t => t.PriceProfileName, option =>
                option.MapFrom(s => s.Name))
                .ForMember(t => t.CurrencyName, option =>
                option.MapFrom(s => s.CurrencyName))
                .ForMember(t => t.CurrencyId, option =>
                option.MapFrom(s => s.CurrencyId))
                .ForMember(t => t.PriceModel, option =>
                option.MapFrom(s => s.PriceModel))
                .ForMember(t => t.SubPages, option =>
                option.MapFrom(s => s.ColorIntervalSub))
                .ForMember(t => t.MainPages, option =>
                option.MapFrom(s => s.ColorIntervalMain))
                .ForMember(t => t.Prices, option =>
                option.MapFrom(s => s.PriceProfilePrices));
            }).CreateMapper();
            
            // Writes into the caller's existing domain object, so it keeps its tracked identity.
            mapper.Map(model, existingDomain);
            
            // The whole override collection is replaced by a fresh list, so overrides dropped by
            // the filter in MapSetSizeOverridesFromVM are absent from the saved profile.
            existingDomain.PriceProfileSizeOverrides = MapSetSizeOverridesFromVM(model);

            // set the profile to be custom
            existingDomain.PriceProfileTypeId = (int)PriceProfileTypeValues.Custom;
        }

        /// <summary>
        /// Keeps an item only when the owner's paper sizes contain its PaperSizeId and that size is
        /// not of the Legacy named type. Example: items for size ids 5 and 9, where 9 is Legacy or
        /// not in the owner's list, yield one override for size 5. A null or empty list gives an
        /// empty result.
        /// </summary>
        private List<PriceProfileSizeOverride> MapSetSizeOverridesFromVM(PriceProfileViewModel model) {
            var overrides = new List<PriceProfileSizeOverride>();
            if (model.PriceProfileSizeOverrides != null && model.PriceProfileSizeOverrides.Count() > 0)
            {
                foreach (SizeOverrideViewModel item in model.PriceProfileSizeOverrides)
                {
                    // remove Legacy Size type from list, this isn't an option anymore
                    var _paperSizes = _paperSizeService.Read(model.OwnerId);
                    // Read runs once per item; a null result means no item is kept.
                    if (_paperSizes != null && _paperSizes.Any(p => p.PaperSizeID == item.PaperSizeId && p.PaperSizeNamedTypeId != (int)PaperSizeNameOptions.Legacy))
                    {
                        // The Any check above guarantees a match, so this is non-null unless two
                        // sizes share the id, in which case SingleOrDefault throws.
                        var _paperSize = _paperSizes.SingleOrDefault(p => p.PaperSizeID == item.PaperSizeId);
                        var override_ = MapSizeOverrideFromVM(item, _paperSize, model.ID);
                        overrides.Add(override_);
                    }
                }
            }
            return overrides;
        }

        /// <summary>
        /// Builds one view entry per stored override, in the same order. With a service, each entry
        /// carries the stored ids and prices, and SizeName is set only when the owner's paper sizes
        /// contain the override's size. Without a service, each entry stays a default
        /// SizeOverrideViewModel.
        /// </summary>
        private List<SizeOverrideViewModel> MapSetSizeOverridesFromDomain(PriceProfile profile) 
        {
            var overrides = new List<SizeOverrideViewModel>();
            if (profile.PriceProfileSizeOverrides != null && profile.PriceProfileSizeOverrides.Count() > 0)
            {
                foreach (var item in profile.PriceProfileSizeOverrides)
                {
                    var so = new SizeOverrideViewModel();
                    if (_paperSizeService != null)
                    {
                        // Paper sizes are read once per override, using the profile's owner.
                        var _paperSizes = _paperSizeService.Read(profile.OwnerId);
                        var _paperSize = _paperSizes.SingleOrDefault(p => p.PaperSizeID == item.PaperSizeId);
                        // Replaces the default object created above with a copy of the stored ids
                        // and prices.
                        so = MapSizeOverride(item, profile.OwnerId);
                        if (_paperSize != null)
                            so.SizeName = SetPaperSizeName(_paperSize);
                    }
                    overrides.Add(so);
                }
            }            
            return overrides;
        }

        /// <summary>
        /// Sets every field in the initializer and then applies an AutoMapper map that copies the
        /// same members again from item, so both must be kept in step when a field is added. The
        /// Name set on both paths comes from SetPaperSizeName, which needs a non-null paperSize.
        /// </summary>
        private PriceProfileSizeOverride MapSizeOverrideFromVM(SizeOverrideViewModel item, Models.PaperSize paperSize, int priceProfileId)
        {
            PriceProfileSizeOverride so = new PriceProfileSizeOverride
            {
                PriceProfileSizeOverrideId = item.ID,
                PriceProfileId = item.PriceID,
                PaperSizeId = item.PaperSizeId,
                BlackAndWhitePrice = item.BlackAndWhitePrice,
                TwoSidedMultiplierValue = item.TwoSidedMultiplierValue,
                ColorPrice = item.ColorPrice,
                Name = SetPaperSizeName(paperSize)
            };

            var mapper = new AutoMapper.MapperConfiguration(cfg =>
            {
                cfg.CreateMap<SizeOverrideViewModel, PriceProfileSizeOverride>().ForMember(dest => dest.PriceProfileSizeOverrideId,
                        option => option.MapFrom(source => source.ID))
                        .ForMember(dest => dest.PriceProfileId,
                        option => option.MapFrom(source => source.PriceID))
                        .ForMember(dest => dest.PaperSizeId,
                        option => option.MapFrom(source => source.PaperSizeId))
                        .ForMember(dest => dest.BlackAndWhitePrice,
                        option => option.MapFrom(source => source.BlackAndWhitePrice))
                        .ForMember(dest => dest.TwoSidedMultiplierValue,
                        option => option.MapFrom(source => source.TwoSidedMultiplierValue))
                        .ForMember(dest => dest.ColorPrice,
                        option => option.MapFrom(source => source.ColorPrice))
                        .ForMember(dest => dest.Name,
                        option => option.MapFrom(source => SetPaperSizeName(paperSize)));
            }).CreateMapper();

           mapper.Map(item, so);
            return so;
        }

        /// <summary>
        /// Copies ids and prices only; SizeName is left for the caller to set.
        /// </summary>
        private SizeOverrideViewModel MapSizeOverride(PriceProfileSizeOverride sizeOverride, int ownerId)
        {
            SizeOverrideViewModel so = new SizeOverrideViewModel
            {
                ID = sizeOverride.PriceProfileSizeOverrideId,
                PriceID = sizeOverride.PriceProfileId,
                PaperSizeId = sizeOverride.PaperSizeId,
                BlackAndWhitePrice = sizeOverride.BlackAndWhitePrice,
                TwoSidedMultiplierValue = sizeOverride.TwoSidedMultiplierValue,
                ColorPrice = sizeOverride.ColorPrice
            };
            return so;
        }

        /// <summary>
        /// Creates an entry for a paper size with all three prices at 0, carrying the profile id in
        /// PriceID and the display name.
        /// </summary>
        private SizeOverrideViewModel MapSizeOverride(Models.PaperSize paperSize, int priceProfileId)
        {
            SizeOverrideViewModel so = new SizeOverrideViewModel
            {
                PriceID = priceProfileId, // to set selected item in the size dropdown,
                PaperSizeId = paperSize.PaperSizeID,
                BlackAndWhitePrice = 0,
                TwoSidedMultiplierValue = 0,
                ColorPrice = 0,
                SizeName = SetPaperSizeName(paperSize)
            };
            return so;
        }
        
        /// <summary>
        /// Returns the chosen name, a space, then the two dimensions from PaperDimensionsJson
        /// joined by " x ". Example: name A4 with dimensions 210 and 297 gives "A4 210 x 297".
        /// </summary>
        private string SetPaperSizeName(Models.PaperSize _paperSize)
        {
            string fullName = "";

            string name = "";
            // For named type 12 the name is read through PileAudit, which must be loaded on the
            // paper size.
            if (_paperSize.PaperSizeNamedTypeId == 12) // getting the default stored name and not using the tenant override name for the ad hoc size override list.
            {
                name = _paperSize.PileAudit.PaperSizeName;
            }
            else {
                name = _paperSize.PaperSizeName;
            }

            // The handler is disposed after reading; the JSON must deserialize to a non-null
            // PaperDimensions for the format call below.
            using (PaperSizeJsonDataHandler ph = new PaperSizeJsonDataHandler())
            {                
                     PaperDimensions pd = ph.Deserialize(_paperSize.PaperDimensionsJson);

                fullName = String.Format("{0} {1} x {2}", name, pd.PaperDimensionSize1.ToString(), pd.PaperDimensionSize2.ToString());
            }
            return fullName;
        }
    }
}
