using System.Collections.Generic;
using System.Linq;
using BrareTra.Web.Infrastructure;

namespace BrareTra.RALNOTEC.Web.ViewModels.Queue
{
    /// <summary>
    /// Queue list grid page; GoogleEnabled tells the view whether Google-related options apply.
    /// </summary>
    public class QueueListViewModel : PA7WebGridPage
    {
        public bool GoogleEnabled { get; set; }

        /// <summary>
        /// The grid's rows: each queue with the name of its group.
        /// </summary>
        public static QueueListViewModel Map(IEnumerable<DataLayer.Queue> queues, IEnumerable<DataLayer.QueueGroup> groups)
        {
            var names = groups.ToDictionary(g => g.QueueGroupId, g => g.Name);
            return new QueueListViewModel
            {
                Items = queues.Select(q => new QueueListItemViewModel
                {
                    QueueId = q.QueueId,
                    PrinterSpoolName = q.PrintSpoolName,
                    QueueType = q.QueueType,
                    Offline = q.Offline,
                    GoogleRegistered = q.GoogleId != null,
                    Groups = names.TryGetValue(q.QueueGroupId, out var name) ? name : null
                }).ToList()
            };
        }
    }
}
