using AutoMapper;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using System.Collections.Generic;

namespace BrareTra.RALNOTEC.Web.ViewModels.Queue
{
    /// <summary>
    /// Maps between the queue edit form and the Models.Queue domain entity through the
    /// BaseModelMapper contract.
    /// </summary>
    public class QueueInlineMapper : BaseModelMapper<EditViewModel, Models.Queue>
    {
        /// <summary>
        /// Writes the edited form values onto an existing domain queue rather than creating a new
        /// one.
        /// </summary>
        public override void MapToDomain(Models.Queue existingDomain, EditViewModel model)
        {
        }

        /// <summary>
        /// Fills an existing edit model from the domain queue, the reverse direction of
        /// MapToDomain.
        /// </summary>
        public override void MapToModel(EditViewModel existingModel, Models.Queue domainModel)
        {
        }

        private readonly DataLayer.Queue queue;
        private readonly string name;
        private readonly string value;
        private readonly PAQueueType serverQueueType;

        public QueueInlineMapper()
        {
        }

        /// <summary>
        /// One field of the queue's edit form changed inline (name: the field, value: its new
        /// value); serverQueueType: the kind of queues of the queue's server.
        /// </summary>
        public QueueInlineMapper(DataLayer.Queue queue, string name, string value, PAQueueType serverQueueType)
        {
            this.queue = queue;
            this.name = name;
            this.value = value;
            this.serverQueueType = serverQueueType;
        }

        /// <summary>
        /// Sets the field on the queue and saves it: its spool printer, offline state or group (the
        /// group move refuses a queue that keeps users). The queue of a mobile queue server keeps the
        /// spool printer the mobile print API gives it.
        /// </summary>
        public System.Threading.Tasks.Task<QueueInlineResult> AssignFromAsync()
        {
            var queues = new QueueService();
            var result = new ValidateResult();
            switch (name)
            {
                case "PrinterSpoolName":
                    if ((int)serverQueueType == ApiServer.MobileQueueType)
                    {
                        result.AddError("The spool printer of a mobile queue can't be changed.", name);
                        break;
                    }
                    queue.PrintSpoolName = value;
                    result = queues.UpdateQueue(queue);
                    break;
                case "Offline":
                    queue.Offline = bool.Parse(value);
                    result = queues.UpdateQueue(queue);
                    break;
                case "CompatibilityGroupId":
                    result = queues.AddQueueToGroup(queue.QueueId, int.Parse(value));
                    if (result.Success)
                        queue.QueueGroupId = int.Parse(value);
                    break;
                default:
                    result.AddError("This field can't be changed.", name);
                    break;
            }

            return System.Threading.Tasks.Task.FromResult(new QueueInlineResult
            {
                Valid = result.Success,
                ModelState = result.ModelState,
                EditViewModel = new EditViewModel { QueueId = queue.QueueId, Offline = queue.Offline, PrinterSpoolName = queue.PrintSpoolName, CompatibilityGroupId = queue.QueueGroupId, SpoolPrinter = queue.SpoolPrinter }
            });
        }

        public List<AliasListItemViewModel> MapAliasesToModel(int queueId, List<Models.QueueAliasListItem> aliases)
        {
            return null;
        }

        public List<RemotePrintServiceUserViewModel> MapRemotePrintServiceUserToModel(List<Models.QueueRemotePrintServiceUserItem> users)
        {
            return null;
        }

        public List<Models.QueueRemotePrintServiceUsers> MapRemotePrintServiceUserToEntity(List<RemotePrintServiceUserViewModel> users)
        {
            return null;
        }

        public List<RemotePrintServiceUserViewModel> MapUserToModel(List<Models.UserListItem> domainModelList)
        {

            return null;
        }

        /// <summary>The outcome of an inline change: whether it was saved, its errors by field, the queue's form after it.</summary>
        public class QueueInlineResult
        {
            public bool Valid { get; set; }
            public System.Web.Mvc.ModelStateDictionary ModelState { get; set; }
            public EditViewModel EditViewModel { get; set; }
        }

        private void AddOrRemoveFlag(Models.PAQueueAdvancedFlags flag, Models.Queue domainModel, bool value)
        {

        }
    }
}
