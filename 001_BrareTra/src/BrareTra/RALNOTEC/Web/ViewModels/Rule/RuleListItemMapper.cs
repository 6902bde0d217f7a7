using AutoMapper;
using AutoMapper.Mappers;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Util;

namespace BrareTra.RALNOTEC.Web.ViewModels.Rule
{
    /// <summary>
    /// Mapper to map for <see cref="RuleListItem"/> and <see cref="Models.Rule"/>
    /// </summary>
    public class RuleListItemMapper : BaseModelMapper<RuleListItem, Models.Rule>
    {
        /// <summary>
        /// Manual Domain Model to Model mapping for this type
        /// </summary>
        /// <param name="existingModel">Existing Model being updated</param>
        /// <param name="domainModel">Existing domain Model to be mapped from</param>
        public override void MapToModel(RuleListItem existingModel, Models.Rule domainModel)
        {
            // The map is registered again on every call before it is used. RuleType is read by
            // reflection from a ViewModelType property on the base type of the rule, and the
            // supplier and device flags come from markers in the Name attribute, so a null Name
            // throws.
            Mapper.CreateMap<Models.Rule, RuleListItem>()
                .ForMember(
                    d => d.RuleID,
                    opt => opt.MapFrom(src => src.Id))
                .ForMember(
                    d => d.RuleType,
                    opt => opt.MapFrom(src => src.GetType().BaseType.GetProperty("ViewModelType").GetValue(src, null)))
                .ForMember(
                    d => d.Name,
                    opt => opt.MapFrom(src => src.GetAttributeValue("Name")))
                .ForMember(
                    d => d.Description,
                    opt => opt.MapFrom(src => src.GetAttributeValue("Description")))

                .ForMember(
                    d => d.SupplierId,
                    opt => opt.MapFrom(src => src.GetAttributeValue("SupplierId")))
                .ForMember(
                    d => d.IsSupplier,
                    opt => opt.MapFrom(src => ((string)src.GetAttributeValue("Name")).Contains("[Supplier]")))
                .ForMember(
                    d => d.IsDevice,
                    opt => opt.MapFrom(src => ((string)src.GetAttributeValue("Name")).Contains("[Device]")));

            // This registers the reverse map as well.
            Mapper.CreateMap<RuleListItem, Models.Rule>();

            // The check covers every map registered in the static Mapper, not just the two above.
            Mapper.AssertConfigurationIsValid(); //// now throws an exception if you miss any getters on the view-model
            // This copies the rule onto the existing list item rather than creating a new one.
            Mapper.Map(domainModel, existingModel);
        }
    }
}
