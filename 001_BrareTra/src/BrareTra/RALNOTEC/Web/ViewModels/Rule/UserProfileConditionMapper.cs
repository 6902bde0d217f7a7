using BrareTra.RALNOTEC.Rules;
using BrareTra.RALNOTEC.Util;
using System.Linq;

namespace BrareTra.RALNOTEC.Web.ViewModels.Rule
{
    /// <summary>
    /// A specific mapper to map between <see cref="RuleConditionViewModel"/> and <see cref="RuleConditionUserProfile"/>
    /// </summary>
    public class UserProfileConditionMapper : CustomRuleConditionMapper<RuleConditionUserProfile>
    {
        /// <summary>
        /// This must be assigned before MapToModel, which uses it without a check.
        /// </summary>
        public DataLayer.IUserProfileService UserProfileService { get; set; }

        /// <summary>
        /// Model to Domain
        /// </summary>
        /// <param name="existingDomain">Existing Domain Model</param>
        /// <param name="model">New Input Model</param>
        public override void MapToDomain(RuleConditionUserProfile existingDomain, RuleConditionViewModel model)
        {
            // Only the profile id is stored. The display fields are rebuilt on each MapToModel.
            existingDomain.ProfileId = model.ReportProfileID;
        }

        /// <summary>
        /// Domain to Model
        /// </summary>
        /// <param name="existingModel">The view model</param>
        /// <param name="domainModel">The domain object</param>
        public override void MapToModel(RuleConditionViewModel existingModel, RuleConditionUserProfile domainModel)
        {
            existingModel.ReportProfileID = domainModel.ProfileId;
            var up = UserProfileService.GetById(domainModel.ProfileId);
            // Only profiles with a parent attribute get a grouped entry built from their own
            // names.
            var parentAttribute = up.Attributes.FirstOrDefault(a => a.Key == PaIdEntities.ProfileParentId);
            // A parent value of "0" is handled the same as having no parent.
            if (parentAttribute != null && parentAttribute.Value != "0")
            {
                // The parent value is parsed as an int, so text that is not numeric throws here.
                var parent = UserProfileService.GetById(int.Parse(parentAttribute.Value));
                existingModel.ReportProfile = new SelectListItemExtended
                {
                    Group = parent.GetNormalisedAttribute(PaIdEntities.ProfileName),
                    Value = up.GetNormalisedAttribute(PaIdEntities.UserProfileId),
                    Text = up.GetNormalisedAttribute(PaIdEntities.ProfileName)
                };
            }
            else
            {
                // Profiles without a parent get placeholder text and value, because the item needs
                // non-null text.
                existingModel.ReportProfile = new SelectListItemExtended
                {
                    //// text cannot be null
                    Text = "foo",
                    Value = "bar"
                };
            }
        }
    }
}
