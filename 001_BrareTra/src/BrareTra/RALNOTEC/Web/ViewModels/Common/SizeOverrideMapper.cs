/*
 * Maps per-size price overrides between SizeOverrideViewModel items and stored
 * PriceProfileSizeOverride records. Single items go through an AutoMapper map built per call, and
 * whole lists are matched by id. The list methods find paper sizes in a list the caller supplies
 * and label each override with SetName. SetName combines the label from a PaperSizeMapper created
 * in natural-units mode with the size's natural dimensions on a second line.
 */
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.DataLayer.ObjectModel;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.ViewModels.PaperSize;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace BrareTra.RALNOTEC.Web.ViewModels.Common
{
    public class SizeOverrideMapper : BaseModelMapper<SizeOverrideViewModel, PriceProfileSizeOverride>
    {
        /// <summary>
        /// Created once in the constructor and reused by every SetName call.
        /// </summary>
        PaperSizeMapper _sizeMapper;

        public SizeOverrideMapper()
        {
            _sizeMapper = new PaperSizeMapper(true); // natural units
        }

        /// <summary>
        /// Maps a list of View Model SizeOverride items (selected by the used from the UI) to a list of Domain Model SizeOverride items (stored in DB as PriceProfileSizeOverride).
        /// </summary>
        /// <param name="existingList"></param>
        /// <param name="domainList"></param>
        public void MapToModel(List<SizeOverrideViewModel> existingList, List<PriceProfileSizeOverride> domainList, List<Models.PaperSize> paperSizeList, int priceProfileId)
        {
            if (existingList != null && existingList.Count > 0)
            {
                foreach (var so in existingList)
                {
                    // Matches each view item to a domain item whose PriceProfileSizeOverrideId
                    // equals the view item's PriceID. A match goes to the single-item MapToModel,
                    // which copies the domain values onto the view item. With no match, a new
                    // domain override for priceProfileId is appended. domainList must be non-null,
                    // and an unmatched item's PaperSizeId must appear exactly once in
                    // paperSizeList, because its PaperSizeID is read without a check.
                    var po = domainList.SingleOrDefault(x => x.PriceProfileSizeOverrideId == so.PriceID);

                    if (po != null)
                    {
                        MapToModel(so, po);
                    }
                    else
                    {
                        Models.PaperSize paperSize = paperSizeList.SingleOrDefault(p => p.PaperSizeID == so.PaperSizeId);                        
                        // The new record's PriceProfileSizeOverrideId is left at its default
                        // value.
                        domainList.Add(new PriceProfileSizeOverride
                        {
                            PriceProfileId = priceProfileId,
                            PaperSizeId = paperSize.PaperSizeID,
                            BlackAndWhitePrice = so.BlackAndWhitePrice,
                            TwoSidedMultiplierValue = so.TwoSidedMultiplierValue,
                            ColorPrice = so.ColorPrice,
                            Name = SetName(paperSize)
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Updates each domain override in place from the view item whose PriceID equals its
        /// override id, so each domain item needs exactly one such view item. Every updated record
        /// points at the single AdHoc-type paper size in paperSizeList, whatever size the view item
        /// named. SingleOrDefault throws if the list holds more than one AdHoc size.
        /// </summary>
        public void MapToDomain(List<PriceProfileSizeOverride> domainList, List<SizeOverrideViewModel> viewList, List<Models.PaperSize> paperSizeList)
        {
            if (domainList != null && domainList.Count > 0)
            {
                foreach (var po in domainList)
                {
                    var so = viewList.SingleOrDefault(x => x.PriceID == po.PriceProfileSizeOverrideId);

                    Models.PaperSize paperSize = paperSizeList.SingleOrDefault(p => p.PaperSizeNamedTypeId == (int)PaperSizeNameOptions.AdHoc);
                    po.PaperSizeId = paperSize.PaperSizeID;
                    po.BlackAndWhitePrice = so.BlackAndWhitePrice;
                    po.TwoSidedMultiplierValue = so.TwoSidedMultiplierValue;
                    po.ColorPrice = so.ColorPrice;
                    po.Name = SetName(paperSize);
                }
            }
        }

        /// <summary>
        /// Domain-to-view copy of ids and prices; SizeName is not part of this map.
        /// </summary>
        public override void MapToModel(SizeOverrideViewModel existingModel, PriceProfileSizeOverride domainModel)
        {
            var mapper = new AutoMapper.MapperConfiguration(cfg =>
            {
                cfg.CreateMap<PriceProfileSizeOverride, SizeOverrideViewModel>().ForMember(dest => dest.ID,
                    option => option.MapFrom(source => source.PriceProfileSizeOverrideId))
                    .ForMember(dest => dest.PriceID,
                    option => option.MapFrom(source => source.PriceProfileId))
                    .ForMember(dest => dest.PaperSizeId,
                    option => option.MapFrom(source => source.PaperSizeId))
                    .ForMember(dest => dest.BlackAndWhitePrice,
                    option => option.MapFrom(source => source.BlackAndWhitePrice))
                    .ForMember(dest => dest.TwoSidedMultiplierValue,
                    option => option.MapFrom(source => source.TwoSidedMultiplierValue))
                    .ForMember(dest => dest.ColorPrice,
                    option => option.MapFrom(source => source.ColorPrice));
            }).CreateMapper();
            
            mapper.Map(domainModel, existingModel);
        }

        /// <summary>
        /// Returns two lines joined by Environment.NewLine: the PaperSizeMapper label, then the
        /// natural dimensions. Example: natural dimensions 8.5 and 11 give a second line of "8.5 x
        /// 11".
        /// </summary>
        private string SetName(Models.PaperSize ps)
        {
            string withAreaUnits = _sizeMapper.SetPaperSizeName(ps);
            string withAllUnits = ps.PaperNatural.PaperDimensionSize1 + " x " + ps.PaperNatural.PaperDimensionSize2;
            return (withAreaUnits + Environment.NewLine + withAllUnits);
        }
    }
}
