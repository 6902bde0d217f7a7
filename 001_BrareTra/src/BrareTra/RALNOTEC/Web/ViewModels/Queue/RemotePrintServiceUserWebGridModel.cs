using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using BrareTra.RALNOTEC.Models;
using BrareTra.Web.Infrastructure;

namespace BrareTra.RALNOTEC.Web.ViewModels.Queue
{
    /// <summary>
    /// Grid page for one queue's remote print entries, filtered by UserType.
    /// </summary>
    public class RemotePrintServiceUserWebGridModel : PA7WebGridPage
    {
        public PaQueueRemotePrintServiceUsersType UserType { get; set; }
        public int QueueId { get; set; }

        /// <summary>The found accounts (the page's Items) and how many there are.</summary>
        public IEnumerable<RemotePrintServiceUserViewModel> RemotePrintServiceUsers { get { return Items.Cast<RemotePrintServiceUserViewModel>(); } }
        public int Count { get { return TotalItemCount; } }

        /// <summary>
        /// The add form of one account: its service (RemotePrintServiceId of RemotePrintservices), the
        /// kind of entry it becomes (of PaQueueRemotePrintServiceUsersTypes), its name and domain.
        /// </summary>
        public int RemotePrintServiceId { get; set; }
        public SelectList RemotePrintservices { get; set; }
        public PaQueueRemotePrintServiceUsersType AccountSecurityType { get; set; }
        public SelectList PaQueueRemotePrintServiceUsersTypes { get; set; }
        public string AccountName { get; set; }
        public string AccountDomain { get; set; }
        /// <summary>No part of this program stores these two: posted, they are left.</summary>
        public bool CanUseDefault { get; set; }
        public bool CanSelectPrinter { get; set; }
    }
}
