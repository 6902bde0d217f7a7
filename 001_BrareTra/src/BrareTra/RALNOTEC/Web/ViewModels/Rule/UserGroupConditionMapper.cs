using BrareTra.RALNOTEC.Rules;
using BrareTra.RALNOTEC.Util;
using System.Linq;

namespace BrareTra.RALNOTEC.Web.ViewModels.Rule
{
    /// <summary>
    /// A specific mapper to map between <see cref="RuleConditionViewModel"/> and <see cref="RuleConditionUserGroup"/>
    /// </summary>
    public class UserGroupConditionMapper : CustomRuleConditionMapper<RuleConditionUserGroup>
    {
        /// <summary>
        /// This must be assigned before MapToModel, which uses it without a check.
        /// </summary>
        public DataLayer.IGroupService GroupService { get; set; }

        /// <summary>
        /// Model to Domain
        /// </summary>
        /// <param name="existingDomain">Existing Domain Model</param>
        /// <param name="model">New Input Model</param>
        public override void MapToDomain(RuleConditionUserGroup existingDomain, RuleConditionViewModel model)
        {
            // A null group id from the form leaves the stored group unchanged.
            if (model.ReportGroupID != null) existingDomain.GroupId = (int) model.ReportGroupID;
        }

        /// <summary>
        /// Domain to Model
        /// </summary>
        /// <param name="existingModel">The view model</param>
        /// <param name="domainModel">The domain object</param>
        public override void MapToModel(RuleConditionViewModel existingModel, RuleConditionUserGroup domainModel)
        {
            existingModel.ReportGroupID = domainModel.GroupId;
            var g = GroupService.Get(domainModel.GroupId);
            // Only groups with a parent attribute get a grouped entry built from their own names.
            var parentAttribute = g.Attributes.FirstOrDefault(a => a.Key == PaIdEntities.GroupParentId);
            // A parent value of "0" is handled the same as having no parent.
            if (parentAttribute != null && parentAttribute.Value != "0")
            {
                // The parent value is parsed as an int, so text that is not numeric throws here.
                var parent = GroupService.Get(int.Parse(parentAttribute.Value));
                existingModel.ReportGroup = new SelectListItemExtended
                {
                    Group = parent.GetNormalisedAttribute(PaIdEntities.GroupName),
                    Value = g.GetNormalisedAttribute(PaIdEntities.UserGroupId),
                    Text = g.GetNormalisedAttribute(PaIdEntities.GroupName)
                };
            }
            else
            {
                // Groups without a parent get placeholder text and value, because the item needs
                // non-null text.
                existingModel.ReportGroup = new SelectListItemExtended
                {
                    //// text cannot be null
                    Text = "foo",
                    Value = "bar"
                };
            }
        }
    }
}
