using AutoMapper;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.ViewModels.Common;

namespace BrareTra.RALNOTEC.Web.ViewModels.CustomField
{

    /// <summary>
    /// Both overrides leave their arguments unchanged, so using this mapper copies nothing between
    /// a create form and a stored value.
    /// </summary>
    public class CreateValueMapper : BaseModelMapper<CreateValueViewModel, CustomFieldValue>
    {
        public override void MapToDomain(CustomFieldValue existingDomain, CreateValueViewModel model)
        {
        }

        public override void MapToModel(CreateValueViewModel existingModel, CustomFieldValue domainModel)
        {
        }
    }

}
