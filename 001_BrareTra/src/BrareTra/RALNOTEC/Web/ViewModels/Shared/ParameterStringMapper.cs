/*
 * Pairs ParameterStringViewModel with ParameterString for the BaseParameterMapper scheme; both
 * override bodies are empty, so neither direction copies a property.
 */
using AutoMapper;
using BrareTra.RALNOTEC.Reporting;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;
using System.Web;

namespace BrareTra.RALNOTEC.Web.ViewModels.Shared
{
    public class ParameterStringMapper : BaseParameterMapper<ParameterStringViewModel, ParameterString>
    {
        public override void MapToModel(ParameterStringViewModel existingModel, ParameterString domainModel)
        {
        }

        public override void MapToDomain(ParameterString existingDomain, ParameterStringViewModel model)
        {
        }
    }
}
