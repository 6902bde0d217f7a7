using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using BrareTra.RALNOTEC.Accounts;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    // The receivers the rule editor picks for an e-mail action (SendEmailActionMapper): users, groups of users and
    // addresses.
    public class RuleEmailReceiverUser
    {
        public int UserId { get; set; }
    }

    public class RuleEmailReceiverGroup
    {
        public PASendEmailGroup Group { get; set; }
    }

    public class RuleEmailReceiverUserEmail
    {
        public string Email { get; set; }

        /// <summary>The user the address belongs to; an address typed in the editor has none.</summary>
        public User User { get; set; }
    }

    public partial class RuleActionSendEmail
    {
        /// <summary>The mail's body as the editor names it.</summary>
        public string Content { get { return Message; } set { Message = value; } }

        // Each read gives the receivers as stored; a change to the list given is stored at once (users and groups
        // in Parameter7 as "user:5,group:50", addresses in To, the cached EmailInfo then dropped to be read anew).
        public ICollection<RuleEmailReceiverUser> ReceiverUsers
        {
            get { return Kept(Ids("user").Select(id => new RuleEmailReceiverUser { UserId = id }), l => StoreIds("user", l.Select(r => r.UserId))); }
        }

        public ICollection<RuleEmailReceiverGroup> ReceiverGroups
        {
            get { return Kept(Ids("group").Select(id => new RuleEmailReceiverGroup { Group = (PASendEmailGroup)id }), l => StoreIds("group", l.Select(r => (int)r.Group))); }
        }

        public ICollection<RuleEmailReceiverUserEmail> ReceiverAddresses
        {
            get
            {
                var addresses = (To ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(a => new RuleEmailReceiverUserEmail { Email = a.Trim() });
                return Kept(addresses, l => { To = l.Any() ? string.Join(",", l.Select(a => a.Email)) : null; EmailInfo = null; });
            }
        }

        private static ObservableCollection<T> Kept<T>(IEnumerable<T> items, Action<IEnumerable<T>> store)
        {
            var list = new ObservableCollection<T>(items);
            list.CollectionChanged += (sender, e) => store(list);
            return list;
        }

        private IEnumerable<string> StoredReceivers()
        {
            return (Parameter7 ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        }

        private IEnumerable<int> Ids(string kind)
        {
            return StoredReceivers().Where(r => r.StartsWith(kind + ":")).Select(r => int.Parse(r.Substring(kind.Length + 1)));
        }

        private void StoreIds(string kind, IEnumerable<int> ids)
        {
            var receivers = StoredReceivers().Where(r => !r.StartsWith(kind + ":")).Concat(ids.Select(id => kind + ":" + id)).ToList();
            Parameter7 = receivers.Any() ? string.Join(",", receivers) : null;
        }

        /// <summary>
        /// The addresses of the users picked and of the members of the groups picked; a user without an address is
        /// left out.
        /// </summary>
        private IEnumerable<string> ReceiverEmails()
        {
            var users = new UserService();
            return ReceiverUsers.Select(r => users.GetById(r.UserId, false))
                .Concat(ReceiverGroups.SelectMany(g => users.GetUsersByGroup((int)g.Group)))
                .Where(u => u != null && !string.IsNullOrWhiteSpace(u.PrimaryEmailAddress))
                .Select(u => u.PrimaryEmailAddress);
        }
    }
}

namespace BrareTra.RALNOTEC.Accounts
{
    /// <summary>A user group (its Group.GroupId) whose members a rule's e-mail goes to.</summary>
    public enum PASendEmailGroup
    {
    }

    public static class AccountKeyStrings
    {
        /// <summary>A group of receivers as the rule editor lists it (the group's id).</summary>
        public const string AccountEmail = "Members of group {0}";
    }
}

namespace BrareTra.RALNOTEC.Accounts.Services
{
    public static class PaAccountUtils
    {
        /// <summary>The name a user's account is shown by.</summary>
        public static string GetDisplayValue(User account)
        {
            return account.FullName;
        }
    }
}
