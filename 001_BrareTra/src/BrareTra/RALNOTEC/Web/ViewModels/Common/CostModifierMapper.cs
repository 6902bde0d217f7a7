/*
 * Registers mappings in both directions between the cost modifier model and its view model, giving
 * several members on each side empty configuration actions.
 */
using System.Linq.Expressions;

using BrareTra.RALNOTEC.Web.ViewModels.Extensions;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.Common
{
    public class CostModifierMapper : BaseModelMapper<CostModifierViewModel, CostModifier>
    {
        /// <summary>
        /// Runs once, before the first instance or static member of this class is used, so these
        /// maps exist only after the type is first touched.
        /// </summary>
        static CostModifierMapper()
        {
            SafeMapper.CreateMap<CostModifier, CostModifierViewModel>()
                .ForMember(v => v.SelectedModifierType, m => { })
                .ForMember(v => v.BWCostModifier, m => { })
                .ForMember(v => v.ColorCostModifier, m => { })
                .ForMember(v => v.BWCostModifierPercent, m => { })
                .ForMember(v => v.ColorCostModifierPercent, m => { })
                .ForMember(v => v.JobModifier, m => { })
                .ForMember(v => v.JobModifierPercent, m => { });

            // The reverse map names only three model members, each with an empty action.
            SafeMapper.CreateMap<CostModifierViewModel, CostModifier>()
                .ForMember(m => m.ModifierType, v => { })
                .ForMember(m => m.BWModifier, v => { })
                .ForMember(m => m.ColorModifier, v => { });
        }
    }
}
