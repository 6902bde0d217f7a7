namespace BrareTra.RALNOTEC.Web.ViewModels.Queue
{
    using BrareTra.RALNOTEC.Models;

    /// <summary>
    /// The bulk edit form's changes onto one queue (the form of this program's queues: offline
    /// state, queue type, group); a change left at NoChange or 0 keeps the queue's value. The
    /// first commit's QueueBulkEditMapper.cs maps another version's queue and stays out (README).
    /// </summary>
    public class QueueBulkEditMapper
    {
        private readonly DataLayer.Queue queue;
        private readonly BulkEditViewModel viewModel;

        public QueueBulkEditMapper(DataLayer.Queue queue, BulkEditViewModel viewModel)
        {
            this.queue = queue;
            this.viewModel = viewModel;
        }

        public void AssignFrom()
        {
            if (viewModel.ChangeOffline != BulkChangeOffline.NoChange)
                queue.Offline = viewModel.ChangeOffline == BulkChangeOffline.Offline;
            if (viewModel.ChangeQueueType != 0)
                queue.QueueType = (PAQueueType)viewModel.ChangeQueueType;
            if (viewModel.ChangeCompatibilityGroupId != 0)
                queue.QueueGroupId = viewModel.ChangeCompatibilityGroupId;
        }
    }
}
