/*
 * Registers two-way mappings between BasicRulesViewModel and BasicRules with SafeMapper, and plugs
 * this pair into BaseModelMapper.
 */
using System.ComponentModel.DataAnnotations;
using System.Web;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Pocos;

namespace BrareTra.RALNOTEC.Web.ViewModels.Common
{
    public class BasicRuleMapper : BaseModelMapper<BasicRulesViewModel, BasicRules>
    {
        /// <summary>
        /// A static constructor runs once, before the first use of the class, so both maps exist
        /// before any instance maps anything.
        /// </summary>
        static BasicRuleMapper()
        {
            // Leaves ColorOptions, CustomFieldList, Limits and PriceProfile out of the
            // view-model-to-domain map.
            SafeMapper.CreateMap<BasicRulesViewModel, BasicRules>()
                .ForMember(m => m.ColorOptions, option => option.Ignore())
                .ForMember(m => m.CustomFieldList, option => option.Ignore())
                .ForMember(m => m.Limits, option => option.Ignore())
                .ForMember(m => m.PriceProfile, option => option.Ignore());

            // The reverse map leaves SelectedJobOptionColor, CustomFields, Limits and PriceProfile
            // out.
            SafeMapper.CreateMap<BasicRules, BasicRulesViewModel>()
                .ForMember(m => m.SelectedJobOptionColor, option => option.Ignore())
                .ForMember(m => m.CustomFields, option => option.Ignore())
                .ForMember(m => m.Limits, option => option.Ignore())
                .ForMember(m => m.PriceProfile, option => option.Ignore());
        }

        public override void MapToModel(BasicRulesViewModel existingModel, BasicRules domainModel)
        {

        }

        public override void MapToDomain(BasicRules existingDomain, BasicRulesViewModel model)
        {

        }
    }
}
