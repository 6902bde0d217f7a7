/*
 * Extends the queue alias list item with the id of the queue the alias is shown under.
 */
using System.Collections.Generic;
using System.Web;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.Queue
{
    public class AliasListItemViewModel : QueueAliasListItem
    {
        #region Properties
        public int QueueId { get; set; }
        #endregion
    }
}
