using AutoMapper;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels
{
    /// <summary>
    /// The member maps the job custom value map names: a job holds a typed value as its code
    /// (as ParameterUpdateManager stores it), a chosen value by its id, and the caption is the field's.
    /// </summary>
    public partial class ChangeCustomCustomFieldViewMapper
    {
        private static void MapModelCustomValueToViewModelCustomValue(IMemberConfigurationExpression<JobCustomValue, ChangeCustomFieldViewModel, string> option)
        {
            option.MapFrom(src => src.Code);
        }

        private static void MapModelCustomValueIdToViewModelCustomValueId(IMemberConfigurationExpression<JobCustomValue, ChangeCustomFieldViewModel, int> option)
        {
            option.MapFrom(src => src.ValueId);
        }

        private static void MapModelFieldToViewModelCaption(IMemberConfigurationExpression<JobCustomValue, ChangeCustomFieldViewModel, string> option)
        {
            option.MapFrom(src => customFieldService == null ? null : customFieldService.GetField(src.FieldId).Caption);
        }
    }
}
