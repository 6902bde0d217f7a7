/*
 * Converts between a stored custom field value and its edit form. Two maps are registered once in
 * the static constructor, and two private overloads turn the form's cost modifier into the stored
 * CostModifier and back. The form has separate inputs for unit costs, unit percentages, per-job
 * cost and per-job percentage. The stored modifier keeps only a type plus a BW and a Color figure,
 * and the selected type decides which inputs are read or filled. CreateValueMapper reuses this
 * class for its modifiers.
 */
using AutoMapper;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.ViewModels.Common;

namespace BrareTra.RALNOTEC.Web.ViewModels.CustomField
{
    public class EditValueMapper : BaseModelMapper<EditValueViewModel, CustomFieldValue>
    {
        /// <summary>
        /// A static constructor runs once, before the type is first used, so the maps are
        /// registered once per process.
        /// </summary>
        static EditValueMapper()
        {
            // For the form, Modifier is converted by the CostModifier overload, which gives an
            // empty form modifier when the stored one is null.
            SafeMapper.CreateMap<CustomFieldValue, EditValueViewModel>()
                .ForMember(x => x.CostModifier, opt => opt.MapFrom(src => MapCostModifier(src.Modifier)))
                .ForMember(x => x.BudgetRemaining, opt => opt.MapFrom(src => src.BudgetRemaining));

            // When the form has no cost modifier, the destination keeps the Modifier it already
            // had. A form with a modifier replaces it.
            SafeMapper.CreateMap<EditValueViewModel, CustomFieldValue>()
                .ForMember(x => x.Modifier, opt => opt.MapFrom((src, dest) => src.CostModifier == null ? dest.Modifier : MapCostModifier(src.CostModifier)))
                .ForMember(x => x.BudgetRemaining, opt => opt.MapFrom(src => src.BudgetRemaining));
        }

        /// <summary>
        /// The type enums are cast by number, so the two enums must keep matching underlying
        /// values; an unmatched number passes through as an undefined value instead of failing.
        /// </summary>
        /// <summary>
        /// The form holds a pair of costs or of percentages per unit, or one cost or percentage
        /// per job; the stored modifier keeps the per-job figure in BWModifier.
        /// </summary>
        private static CostModifier MapCostModifier(CostModifierViewModel costModifier)
        {
            var modifier = new CostModifier();
            // A missing form modifier gives an empty CostModifier, not null.
            if (costModifier == null)
                return modifier;
            modifier.ModifierType = costModifier.SelectedModifierType;
            // Inputs of unselected types are ignored, and a type matching no case keeps only
            // ModifierType. E.g. AddedCost with JobModifier 2.50 stores BWModifier 2.50 and leaves
            // ColorModifier unset.
            switch (costModifier.SelectedModifierType)
            {
                case PAModifierOption.UnitCost:
                    modifier.BWModifier = costModifier.BWCostModifier;
                    modifier.ColorModifier = costModifier.ColorCostModifier;
                    break;
                case PAModifierOption.UnitPercentage:
                    modifier.BWModifier = costModifier.BWCostModifierPercent;
                    modifier.ColorModifier = costModifier.ColorCostModifierPercent;
                    break;
                case PAModifierOption.AddedCost:
                    modifier.BWModifier = costModifier.JobModifier;
                    break;
                case PAModifierOption.AddedPercentage:
                    modifier.BWModifier = costModifier.JobModifierPercent;
                    break;
            }
            return modifier;
        }

        private static CostModifierViewModel MapCostModifier(CostModifier costModifier)
        {
            var viewModel = new CostModifierViewModel();
            if (costModifier == null)
                return viewModel;
            viewModel.SelectedModifierType = costModifier.ModifierType;
            // Only the inputs of the stored type are filled, and the rest keep their defaults.
            switch (costModifier.ModifierType)
            {
                case PAModifierOption.UnitCost:
                    viewModel.BWCostModifier = costModifier.BWModifier;
                    viewModel.ColorCostModifier = costModifier.ColorModifier;
                    break;
                case PAModifierOption.UnitPercentage:
                    // Casting to int drops any fractional part, so a stored percentage such as
                    // 12.7 shows as 12.
                    viewModel.BWCostModifierPercent = (int)costModifier.BWModifier;
                    viewModel.ColorCostModifierPercent = (int)costModifier.ColorModifier;
                    break;
                case PAModifierOption.AddedCost:
                    viewModel.JobModifier = costModifier.BWModifier;
                    break;
                case PAModifierOption.AddedPercentage:
                    // The per-job percentage is held in BWModifier and is cut to a whole number
                    // the same way.
                    viewModel.JobModifierPercent = (int)costModifier.BWModifier;
                    break;
            }
            return viewModel;
        }
    }

}
