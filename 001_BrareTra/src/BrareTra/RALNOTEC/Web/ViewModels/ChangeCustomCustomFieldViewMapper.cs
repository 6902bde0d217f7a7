/*
 * Registers the SafeMapper maps from JobCustomValue to ChangeFieldValueViewModel and
 * ChangeCustomFieldViewModel. This runs once per type, in the static constructor, and the
 * constructor taking ICustomFieldService does no work of its own.
 */
using AutoMapper;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Models.Exceptions;
using System.Web;

namespace BrareTra.RALNOTEC.Web.ViewModels
{
    public partial class ChangeCustomCustomFieldViewMapper: BaseModelMapper<ChangeCustomFieldViewModel, JobCustomValue>
    {
        static ICustomFieldService customFieldService;

        static ChangeCustomCustomFieldViewMapper()
        {
            SafeMapper.CreateMap<JobCustomValue, ChangeFieldValueViewModel>();
            // Members with matching names are copied by convention, but NonValidatedValue,
            // SelectedValueId and Caption are set up by the MapModel helpers, which receive each
            // member's option builder.
            SafeMapper.CreateMap<JobCustomValue,ChangeCustomFieldViewModel>()
                .ForMember(view => view.NonValidatedValue, opt => MapModelCustomValueToViewModelCustomValue(opt))
                .ForMember(view => view.SelectedValueId, opt => MapModelCustomValueIdToViewModelCustomValueId(opt))
                .ForMember(view => view.Caption, opt => MapModelFieldToViewModelCaption(opt));
        }

        /// <summary>
        /// Initializes a new mapping for the ChangeCustomFieldViewModel
        /// </summary>
        /// <param name="customFieldService">IoC injected customFieldService</param>
        public ChangeCustomCustomFieldViewMapper(ICustomFieldService customFieldService)
        {}
    }
}
