/*
 * Turns domain custom fields into the list rows the views show, mapping them through SafeMapper
 * and keeping only dropdown-type fields; mapping back to the domain does nothing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Common;

namespace BrareTra.RALNOTEC.Web.ViewModels.CustomField
{
    public class ListItemMapper : BaseModelMapper<ListItemViewModel, BrareTra.RALNOTEC.Models.CustomField>
    {
        static ListItemMapper()
        {
            // Built once per type; Caption takes the domain Caption property, other members map by
            // matching name.
            SafeMapper.CreateMap<BrareTra.RALNOTEC.Models.CustomField, ListItemViewModel>()
            .ForMember(v => v.Caption, c => c.MapFrom(m => m.Caption));
        }

        /// <summary>
        /// Empty, so a list row never changes the domain field.
        /// </summary>
        public override void MapToDomain(BrareTra.RALNOTEC.Models.CustomField existingDomain, ListItemViewModel model)
        {
        }


        /// <summary>
        /// Maps the whole list first, then filters on the mapped FieldType, so the result can be
        /// shorter than the input.
        /// </summary>
        public List<ListItemViewModel> MapToModel(List<BrareTra.RALNOTEC.Models.CustomField> fieldList)
        {
            return SafeMapper.Map<List<BrareTra.RALNOTEC.Models.CustomField>, List<ListItemViewModel>>(fieldList)
                            .Where(m => m.FieldType == PACustomFieldType.SimpleDropdown || m.FieldType == PACustomFieldType.Dropdown).ToList<ListItemViewModel>();
        }
    }
}
