using BrareTra.RALNOTEC.Rules;
using BrareTra.RALNOTEC.Util;

namespace BrareTra.RALNOTEC.Web.ViewModels.Rule
{
    /// <summary>
    /// A specific mapper to map between <see cref="RuleConditionViewModel"/> and <see cref="RuleConditionUser"/>
    /// </summary>
    public class UserConditionMapper : CustomRuleConditionMapper<RuleConditionUser>
    {
        /// <summary>
        /// This must be set before MapToModel runs, since that method calls it with no check.
        /// </summary>
        public DataLayer.IUserService UserService { get; set; }

        /// <summary>
        /// Model to Domain Model
        /// </summary>
        /// <param name="existingDomain">Existing Domain Model</param>
        /// <param name="model">New Input Model</param>
        public override void MapToDomain(RuleConditionUser existingDomain, RuleConditionViewModel model)
        {
            // Only the user id is stored. The display name is looked up again on each MapToModel.
            existingDomain.UserId = model.ReportUserID;
        }

        /// <summary>
        /// Domain Model to Model
        /// </summary>
        /// <param name="existingModel">The view model</param>
        /// <param name="domainModel">The domain object</param>
        public override void MapToModel(RuleConditionViewModel existingModel, RuleConditionUser domainModel)
        {
            existingModel.ReportUserID = domainModel.UserId;
            // The result is used without a null check, so the user must exist.
            var u = UserService.GetById(domainModel.UserId, false);
            // The network id attribute is what appears in the user field on the edit screen.
            existingModel.ReportUser = u.GetNormalisedAttribute(PaIdEntities.UserNetworkID);
        }
    }
}
