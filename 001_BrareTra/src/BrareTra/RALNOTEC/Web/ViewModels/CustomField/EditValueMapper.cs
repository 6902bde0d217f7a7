using AutoMapper;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.ViewModels.Common;

namespace BrareTra.RALNOTEC.Web.ViewModels.CustomField
{
    public class EditValueMapper : BaseModelMapper<EditValueViewModel, CustomFieldValue>
    {
        /// <summary>
        /// The maps are built once per type in the static constructor, before the first use of this
        /// mapper.
        /// </summary>
        static EditValueMapper()
        {
            // The modifier goes through the private converters below because the stored and screen
            // cost modifiers are different classes.
            SafeMapper.CreateMap<CustomFieldValue, EditValueViewModel>()
                .ForMember(x => x.CostModifier, opt => opt.MapFrom(src => MapCostModifier(src.Modifier)))
                .ForMember(x => x.BudgetRemaining, opt => opt.MapFrom(src => src.BudgetRemaining));

            SafeMapper.CreateMap<EditValueViewModel, CustomFieldValue>()
                .ForMember(x => x.Modifier, opt => opt.MapFrom(src => MapCostModifier(src.CostModifier)))
                .ForMember(x => x.BudgetRemaining, opt => opt.MapFrom(src => src.BudgetRemaining));
        }

        /// <summary>
        /// The type enums are cast by number, so the two enums must keep matching underlying
        /// values; an unmatched number passes through as an undefined value instead of failing.
        /// </summary>
        private static CostModifier MapCostModifier(CostModifierViewModel costModifier) => new CostModifier
        {
            CostModifierType = (CostModifierTypes) costModifier.CostModifierType,
            FixedCostModifier = costModifier.FixedCostModifier,
            PercentageModifier = costModifier.PercentageModifier
        };

        private static CostModifierViewModel MapCostModifier(CostModifier costModifier) => new CostModifierViewModel
        {
            CostModifierType = (CostModifierTypeViewModel) costModifier.CostModifierType,
            FixedCostModifier = costModifier.FixedCostModifier,
            PercentageModifier = costModifier.PercentageModifier
        };
    }

}
