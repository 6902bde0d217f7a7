/*
 * Maps between the Printer domain model and CreateViewModel. The static constructor registers
 * AfterMap hooks that copy ManufacturerModel to and from the view model's Model, whose names
 * differ.
 */
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.Printer
{
    public class CreateMapper : BaseModelMapper<CreateViewModel, BrareTra.RALNOTEC.Models.Printer>
    {
        private IPrintProfileService _profileService;

        public CreateMapper(IPrintProfileService profileService)
        {
            _profileService = profileService;
        }

        /// <summary>
        /// The override has an empty body and does not call the base, so mapping onto an existing
        /// Printer changes nothing.
        /// </summary>
        public override void MapToDomain(BrareTra.RALNOTEC.Models.Printer existingDomain, CreateViewModel model)
        {
        }

        static CreateMapper()
        {
            SafeMapper.CreateMap<BrareTra.RALNOTEC.Models.Printer, CreateViewModel>()
                .AfterMap(((from, to) =>
                {
                    to.Model = from.ManufacturerModel;
                }));

            SafeMapper.CreateMap<CreateViewModel, BrareTra.RALNOTEC.Models.Printer>()
                .AfterMap((from, to) =>
                {
                    to.ManufacturerModel = from.Model;
                });
        }
    }
}
