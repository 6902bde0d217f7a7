/*
 * Registers mappings in both directions between the page set view model and PageSet when the
 * mapper is constructed.
 */
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.Job
{
    public class PageSetMapper : BaseModelMapper<PageSetViewModel, PageSet>
    {
        public PageSetMapper()
        {
            // The condition tests the source object, so members are mapped only when it is not
            // null.
            SafeMapper.CreateMap<PageSetViewModel, PageSet>()
                .ForAllMembers(opt => opt.Condition(src => src != null));

            SafeMapper.CreateMap<PageSet, PageSetViewModel>()
               .ForAllMembers(opt => opt.Condition(src => src != null));
        }
    }
}
