/*
 * Registers a two-way AutoMapper map between CustomFieldValueSearchCriteria and
 * CustomFieldValueSearch once, in the static constructor, before the mapper is first used.
 */
namespace BrareTra.RALNOTEC.ClientServices
{
    using AutoMapper;
    using BrareTra.RALNOTEC.Common;
    using BrareTra.RALNOTEC.DataLayer;

    public class CustomFieldValueSearchMapper : BaseModelMapper<CustomFieldValueSearch, CustomFieldValueSearchCriteria>
    {
        static CustomFieldValueSearchMapper()
        {
            SafeMapper.CreateMap<CustomFieldValueSearchCriteria, CustomFieldValueSearch>().ReverseMap();
        }
    }
}
