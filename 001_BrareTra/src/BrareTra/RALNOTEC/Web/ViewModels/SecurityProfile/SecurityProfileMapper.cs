/*
 * Converts between a security profile and its editing view model. A static constructor registers
 * one SafeMapper map that flattens the profile's PAPolicies flags onto the view model and can also
 * run in reverse. MapToModel runs the base mapping first and then fixes up the permission flags
 * when the profile has no policies object. MapToDomain adds nothing to the base mapping.
 */
using BrareTra.RALNOTEC.Common;

namespace BrareTra.RALNOTEC.Web.ViewModels.SecurityProfile
{
    public class SecurityProfileMapper : BaseModelMapper<SecurityProfileViewModel, Models.SecurityProfile>
    {
        static SecurityProfileMapper()
        {
            // Each permission flag is read from src.PAPolicies. UserModified shows the modifying
            // user's FriendlyName only when UserModifiedId has a value; otherwise it shows the
            // resource text for a system change.
            SafeMapper.CreateMap<Models.SecurityProfile, SecurityProfileViewModel>()
            .ForMember(dest => dest.Name, opt => opt.MapFrom(src => src.Name))
            .ForMember(dest => dest.Description, opt => opt.MapFrom(src => src.Description))
            .ForMember(dest => dest.BrareTraAdmin, opt => opt.MapFrom(src => src.PAPolicies.BrareTraAdmin))
            .ForMember(dest => dest.CanLoginToSite, opt => opt.MapFrom(src => src.PAPolicies.CanLoginToSite))
            .ForMember(dest => dest.CanManageCustomFields, opt => opt.MapFrom(src => src.PAPolicies.CanManageCustomFields))
            .ForMember(dest => dest.CanManageUsers, opt => opt.MapFrom(src => src.PAPolicies.CanManageUsers))
            .ForMember(dest => dest.CanViewReports, opt => opt.MapFrom(src => src.PAPolicies.CanViewReports))
            .ForMember(dest => dest.CanManageReports, opt => opt.MapFrom(src => src.PAPolicies.CanManageReports))
            .ForMember(dest => dest.CanManageSecureJobs, opt => opt.MapFrom(src => src.PAPolicies.CanManageSecureJobs))
            .ForMember(dest => dest.CanManageJobAccounting, opt => opt.MapFrom(src => src.PAPolicies.CanManageJobAccounting))
            .ForMember(dest => dest.DateModified, opt => opt.MapFrom(src => src.DateModified))
            .ForMember(dest => dest.UserModified, opt => opt.MapFrom(src => src.UserModifiedId.HasValue? src.UserModified.FriendlyName : Resources.SecuritySettings.Text_SystemChange))
            .ReverseMap();
        }

        /// <summary>
        /// Delegates to the base mapping unchanged; the policy fix-up below runs only in the model
        /// direction.
        /// </summary>
        public override void MapToDomain(Models.SecurityProfile existingDomain, SecurityProfileViewModel model)
        {
            base.MapToDomain(existingDomain, model);
        }

        public override void MapToModel(SecurityProfileViewModel existingModel, Models.SecurityProfile domainModel)
        {
            base.MapToModel(existingModel, domainModel);
            // Runs after the base mapping so that the flag values set here replace whatever the
            // base mapping left.
            AddPolicyPropertiesToMapping(existingModel, domainModel.PAPolicies);
        }

        /// <summary>
        /// When dp is null, clears all eight permission flags. When dp is not null it changes
        /// nothing, and the flags keep the values from the base mapping.
        /// </summary>
        private void AddPolicyPropertiesToMapping(SecurityProfileViewModel existingModel, Models.PAPolicies dp)
        {
            // NOTE: I would do this with the mapping configurator for the map, however, 
            // AutoMapper doesn't allow for handling of null values in mapping object in the map configuration.
            if (dp == null)
            {
                // Every flag becomes false, so a profile without policies shows as having no
                // permissions.
                existingModel.BrareTraAdmin = false;
                existingModel.CanLoginToSite = false;
                existingModel.CanManageCustomFields = false;
                existingModel.CanManageUsers = false;
                existingModel.CanViewReports = false;
                existingModel.CanManageReports = false;
                existingModel.CanManageSecureJobs = false;
                existingModel.CanManageJobAccounting = false;
            }
        }
    }
}
