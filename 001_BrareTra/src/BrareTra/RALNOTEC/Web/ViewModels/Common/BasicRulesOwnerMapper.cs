/*
 * Builds a BasicRulesOwnerViewModel from a BasicRulesOwner, with the id and secondary key supplied
 * by the caller. Only the nullable cost and reset fields that hold values are copied. When a cost
 * modifier is passed, its conversion is handed to CostModifierMapper.
 */
using BrareTra.RALNOTEC.Models;
using BrareTra.Web.ViewModels;
using System;

namespace BrareTra.RALNOTEC.Web.ViewModels.Common
{
    public class BasicRulesOwnerMapper
    {
        public BasicRulesOwnerViewModel MapToModel(BasicRulesOwner domain, int id, string secondaryKey = "", CostModifier domainModifier = null)
        {
            BasicRulesOwnerViewModel model = new BasicRulesOwnerViewModel();
            model.Id = id;
            model.SecondaryKey = secondaryKey;
            // A null domain still returns a model, but it carries only Id and SecondaryKey.
            if (domain != null)
            {
                // Each nullable value is cast only when it is set. An unset cost or reset date
                // leaves the view model's own default in place.
                if (domain.CostPerPage != null)
                {
                    model.Cost = (decimal)domain.CostPerPage;
                }
                if (domain.CostPerPageBW != null)
                {
                    model.BWCost = (decimal)domain.CostPerPageBW;
                }
                if (domain.CostPerPageColor != null)
                {
                    model.ColorCost = (decimal)domain.CostPerPageColor;
                }
                if (domain.LastBasicRulesReset != null)
                {
                    model.LastBasicRulesReset = (DateTime)domain.LastBasicRulesReset;
                }
                model.IsUsingJC = domain.IsUsingJobComputer;
            }
            // Without a modifier, CostModifier stays as the view model initializes it.
            if (domainModifier != null)
            {
                model.CostModifier = new CostModifierViewModel();
                model.CostModifier = new CostModifierMapper().MapToViewModel(domainModifier);
            }
            return model;
        }
    }
}
