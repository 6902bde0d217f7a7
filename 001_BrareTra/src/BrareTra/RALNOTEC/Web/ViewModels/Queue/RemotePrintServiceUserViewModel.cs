/*
 * Describes one account entry on a queue for display and editing. DisplayType turns the stored
 * Type into a label. Several read-only properties expose existing values under other names, so a
 * change to Type, ObjectId or AccountDomain shows through them without separate setting.
 */
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.Queue
{
    public class RemotePrintServiceUserViewModel
    {
        public int QueueId { get; set; }
        public int ObjectId { get; set; }
        public string ObjectDisplayName { get; set; }
        public PaQueueRemotePrintServiceUsersType Type { get; set; }

        public string DisplayType
        {
            get
            {
                // Any, and every value without its own case, both read as Other; only Email
                // carries the trailing asterisk.
                switch (Type)
                {
                    case PaQueueRemotePrintServiceUsersType.Domain:
                        return "Domain";
                    case PaQueueRemotePrintServiceUsersType.Email:
                        return "Email *";
                    case PaQueueRemotePrintServiceUsersType.Group:
                        return "Group";
                    case PaQueueRemotePrintServiceUsersType.User:
                        return "User";
                    case PaQueueRemotePrintServiceUsersType.Any:
                        return "Other";
                    default:
                        return "Other";
                }
            }
            
        }

        public bool IsActive { get; set; }
        public string DisplayName { get; set; }
        public string RemotePrintEmailAddress { get; set; }

        /// <summary>
        /// The account (RemotePrintServiceUser): its service (RemotePrintServiceType), name, and the
        /// program's user it stands for, with that user's domain.
        /// </summary>
        public int RemotePrintServiceId { get; set; }
        public string AccountName { get; set; }
        public string AccountDomain { get; set; }
        /// <summary>
        /// Computed from Type each time it is read, so it needs no assignment.
        /// </summary>
        public string AccountSecurityTypeDesc { get { return DisplayType; } }
        public int UserId { get; set; }
        public string UserName { get; set; }
        /// <summary>No part of this program stores these two: false.</summary>
        public bool CanUseDefault { get; set; }
        public bool CanSelectPrinter { get; set; }

        // the names of the found accounts' grid (UserList)
        public int RemotePrintServiceUserID { get { return ObjectId; } }
        /// <summary>
        /// Read-only mirror of AccountDomain; to change it, set AccountDomain.
        /// </summary>
        public string DomainName { get { return AccountDomain; } }
    }
}
