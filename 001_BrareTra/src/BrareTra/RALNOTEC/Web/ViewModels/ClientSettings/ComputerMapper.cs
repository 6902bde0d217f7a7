/*
 * Maps Computer and ComputerViewModel both ways; its static constructor registers the two-way
 * SafeMapper map once, before first use.
 */
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.ClientSettings
{
    public class ComputerMapper : BaseModelMapper<ComputerViewModel, Computer>
    {
        static ComputerMapper()
        {
            SafeMapper.CreateMap<Computer, ComputerViewModel>()
                .ReverseMap();
        }
    }
}
