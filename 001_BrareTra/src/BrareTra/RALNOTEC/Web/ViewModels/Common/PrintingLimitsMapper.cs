using AutoMapper;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;
using System;

namespace BrareTra.RALNOTEC.Web.ViewModels.Common
{
    public class PrintingLimitsMapper : BaseModelMapper<PrintingLimitsListItem, Limit>
    {
        private static PrintingLimitsMapper _instance = null;

        static PrintingLimitsMapper()
        {
            // Registered once in the static constructor, so the maps exist before any instance is
            // used. The row's nested Limit supplies Value and LimitType.
            SafeMapper.CreateMap<PrintingLimitsListItem, Limit>()
                .ForMember(v => v.Value, option => option.ResolveUsing(src => src.Limit.Value))
                .ForMember(v => v.LimitType, option => option.ResolveUsing(src => src.Limit.LimitType));

            // Reverse map: the whole record becomes the row's Limit, and Type is copied across.
            SafeMapper.CreateMap<Limit, PrintingLimitsListItem>()
                .ForMember(v => v.Limit, option => option.ResolveUsing(src => src.Limit))
                .ForMember(v => v.Type, option => option.ResolveUsing(src => src.Type));
        }
    }
}
