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
            // used. The row's Limit amount supplies Value and its Type number the LimitType.
            SafeMapper.CreateMap<PrintingLimitsListItem, Limit>()
                .ForMember(v => v.Value, option => option.ResolveUsing(src => src.Limit))
                .ForMember(v => v.LimitType, option => option.ResolveUsing(src => (PALimitType)src.Type));

            // Reverse map: the record's Value becomes the row's Limit, and its LimitType the Type number.
            SafeMapper.CreateMap<Limit, PrintingLimitsListItem>()
                .ForMember(v => v.Limit, option => option.ResolveUsing(src => src.Value))
                .ForMember(v => v.Type, option => option.ResolveUsing(src => (int)src.LimitType));
        }
    }
}
