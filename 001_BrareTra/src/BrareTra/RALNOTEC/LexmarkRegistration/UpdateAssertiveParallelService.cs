using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Threading.Tasks;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.LexmarkRegistration
{
    /// <summary>
    /// The steps of a device's FLS update, run side by side: each must succeed (a step answering
    /// false or a failed result fails the update). The callbacks get the data of the steps'
    /// successful results (the secret the update hands back).
    /// </summary>
    public class UpdateAssertiveParallelService
    {
        private readonly NLog.ILogger _log;
        private readonly List<Task> _tasks = new List<Task>();
        private readonly List<Action<string>> _callbacks = new List<Action<string>>();

        public UpdateAssertiveParallelService(NLog.ILogger log)
        {
            _log = log;
        }

        public int MaxTasks { get { return _tasks.Count; } }

        /// <summary>
        /// The number of steps done.
        /// </summary>
        public int CurrentTask { get; private set; }

        public void AddServiceCallBack(Action<string> callback)
        {
            _callbacks.Add(callback);
        }

        public void AddTask(Task task)
        {
            _tasks.Add(task);
        }

        /// <summary>
        /// A legacy device trusts the address that reaches its TCP port: true when it was reached.
        /// </summary>
        public async Task<bool> TryUpdateTrustedIPAsync(string ipOrHost, string userName, string password)
        {
            using (var client = new TcpClient())
            {
                _log.Debug($"{ipOrHost}: Connecting to {ipOrHost}:{FLSConfig.TcpLegacyPort} as {userName}");
                await client.ConnectAsync(ipOrHost, FLSConfig.TcpLegacyPort).ConfigureAwait(false);
                return client.Connected;
            }
        }

        /// <summary>
        /// The last step: its result, given the number of steps done, once the steps added before it are done.
        /// </summary>
        public Task<APIResult<string>> FinalTask(Func<int, APIResult<string>> final)
        {
            return Task.WhenAll(_tasks.ToArray()).ContinueWith(t => final(CurrentTask), TaskContinuationOptions.OnlyOnRanToCompletion);
        }

        /// <summary>
        /// Waits for the steps, reporting each one done to the progress handler; false at the first
        /// step that fails (a step's exception is thrown).
        /// </summary>
        public async Task<bool> AssertiveParallelInvokeAsync(string ipOrHost, EventProgressHandler progress)
        {
            var pending = _tasks.ToList();
            while (pending.Count > 0)
            {
                var done = await Task.WhenAny(pending).ConfigureAwait(false);
                pending.Remove(done);
                await done.ConfigureAwait(false);
                CurrentTask++;
                progress.Report(this, CurrentTask, MaxTasks, $"{ipOrHost}: step {CurrentTask} of {MaxTasks} done");

                if ((done as Task<bool>)?.Result == false)
                    return false;
                var result = (done as Task<APIResult<string>>)?.Result;
                if (result != null)
                {
                    if (!result.Success)
                        return false;
                    if (result.Data != null)
                        _callbacks.ForEach(c => c(result.Data));
                }
            }
            return true;
        }
    }

    /// <summary>
    /// A long task's progress: its value of its max, and the steps it reports.
    /// </summary>
    public class EventProgressHandler
    {
        public event EventHandler<ProgressEventArgs> ProgressUpdate;

        public int Value { get; set; }

        public int Max { get; set; }

        public void Report(object sender, int currentValue, int maxValue, string message)
        {
            ProgressUpdate?.Invoke(sender, new ProgressEventArgs { CurrentValue = currentValue, MaxValue = maxValue, Message = message });
        }
    }

    public class ProgressEventArgs : EventArgs
    {
        public int CurrentValue { get; set; }
        public int MaxValue { get; set; }
        public string Message { get; set; }
    }
}
