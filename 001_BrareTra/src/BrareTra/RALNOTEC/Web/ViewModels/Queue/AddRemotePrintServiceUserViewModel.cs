using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.Queue
{
    /// <summary>
    /// Posted when adding entries; ObjectIds carries several ids in one string, all added with the
    /// same Type.
    /// </summary>
    public class AddRemotePrintServiceUserViewModel
    {
        public int QueueId { get; set; }
        public string ObjectIds { get; set; }
        public PaQueueRemotePrintServiceUsersType Type { get; set; }

        /// <summary>
        /// The add forms' fields: an account named (with its service and its user's domain) in
        /// place of ObjectIds, the kind of entry (Type), and the chosen group's id.
        /// </summary>
        public string AccountName { get; set; }
        public string AccountDomain { get; set; }
        public int RemotePrintServiceId { get; set; }
        public PaQueueRemotePrintServiceUsersType AccountSecurityType { get { return Type; } set { Type = value; } }
        public string RemoteServGroupName { get { return ObjectIds; } set { ObjectIds = value; } }
    }
}
