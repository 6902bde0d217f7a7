/*
 * Notified when a user task starts or a task is cancelled.
 */
namespace BrareTra.Web.Infrastructure
{
    public interface INotifyTaskService
    {
        void UserTaskStarted();

        void TaskCancelled();
    }
}
