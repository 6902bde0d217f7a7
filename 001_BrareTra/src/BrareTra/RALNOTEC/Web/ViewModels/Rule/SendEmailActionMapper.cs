/*
 * Maps the send-email rule action between its view model and its domain object: subject, HTML
 * content, and three receiver lists holding user ids, groups and mailbox addresses. Going to the
 * domain, each list is cleared and rebuilt from the model, so the model's lists replace the stored
 * ones entirely. Going to the model, the lists are projected back into arrays, or into a list of
 * MailboxAddress values.
 */
using BrareTra.RALNOTEC.Accounts;
using BrareTra.RALNOTEC.Accounts.Services;
using BrareTra.RALNOTEC.Jobs.ShipmentUpload;
using BrareTra.RALNOTEC.Rules;
using MimeKit;
using System;
using System.Linq;
using System.Web;

namespace BrareTra.RALNOTEC.Web.ViewModels.Rule
{
    public class SendEmailActionMapper : BaseRuleActionMapper<RuleActionSendEmail>
    {
        public override void MapToDomain(RuleActionSendEmail existingDomain, RuleActionViewModel model)
        {
            base.MapToDomain(existingDomain, model);

            existingDomain.Subject = model.Subject.SanitizeHtmlStrict();
            // Content uses the relaxed sanitizer, so HTML attributes may remain, unlike the
            // strictly sanitized subject.
            existingDomain.Content = model.Content.SanitizeHtmlAllowAttributesRelaxed();

            // A null list in the model leaves the domain list empty after this clear, so omitting
            // receivers removes all existing ones.
            existingDomain.ReceiverUsers.Clear();
            if (null != model.ReceiverUsers) {
                foreach (int userId in model.ReceiverUsers) {
                    existingDomain.ReceiverUsers.Add(new RuleEmailReceiverUser { UserId = userId });
                }
            }

            existingDomain.ReceiverGroups.Clear();
            if (null != model.ReceiverGroups)
            {
                foreach (RuleSendEmailViewModel group in model.ReceiverGroups)
                {
                    // GroupValue is cast directly to the group enum, with no range check here.
                    existingDomain.ReceiverGroups.Add(new RuleEmailReceiverGroup { Group = (PASendEmailGroup)group.GroupValue });
                }
            }

            existingDomain.ReceiverAddresses.Clear();
            if (null != model.ReceiverAddresses)
            {
                foreach (MailboxAddress email in model.ReceiverAddresses)
                {
                    // Stored as the MailboxAddress string form, which may include a display name
                    // along with the address.
                    existingDomain.ReceiverAddresses.Add(new RuleEmailReceiverUserEmail { Email = email.ToString() });
                }
            }
        }

        public override void MapToModel(RuleActionViewModel existingModel, RuleActionSendEmail domainModel)
        {
            base.MapToModel(existingModel, domainModel);

            existingModel.Subject = domainModel.Subject;
            existingModel.Content = domainModel.Content;

            existingModel.ReceiverUsers = domainModel.ReceiverUsers.Select(i => i.UserId).ToArray();

            // GroupText is produced by formatting AccountKeyStrings.AccountEmail with the group
            // enum value.
            existingModel.ReceiverGroups = domainModel.ReceiverGroups.Select(i => new RuleSendEmailViewModel() {
                GroupValue = (int)i.Group,
                GroupText = String.Format(AccountKeyStrings.AccountEmail, i.Group)
            }).ToArray();

            // A display name is set only when the address has a linked user whose
            // DeleteUTCDateTime has a value. Otherwise the name is null and only the email is
            // carried.
            existingModel.ReceiverAddresses = domainModel.ReceiverAddresses.Select(p =>
                new MailboxAddress(null != p.User && p.User.DeleteUTCDateTime.HasValue ? PaAccountUtils.GetDisplayValue(p.User.Account) : null, p.Email)
            ).ToList();
        }
    }
}
