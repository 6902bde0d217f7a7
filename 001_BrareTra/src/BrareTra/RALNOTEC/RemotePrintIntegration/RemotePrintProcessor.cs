/*
 * Declares a processor that holds a machine name, a cancellation source, queue and remote print
 * service references, a single task, a dictionary of tasks keyed by integer and a wait handle. It
 * exposes public Start and Stop entry points and private async routines for processing, data
 * synchronization, exception handling and an integration license check.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.RemotePrintIntegration.Models;
using NLog;
using BrareTra.RALNOTEC.Licensing;


namespace BrareTra.RALNOTEC.RemotePrintIntegration
{
    public class RemotePrintProcessor
    {


        #region Private Declarations

        private Task _task;
        private Dictionary<int, Task> _tasks;
        private CancellationTokenSource _cancelToken;
        private IQueueService _queueService;
        private IRemotePrintService _remotePrintService;
        private static ILogger logger = LogManager.GetCurrentClassLogger();

        #endregion
        private EventWaitHandle m_WaitTaskCompleted;
		private string _machineName;
		#region Public Declarations
		/// <summary>
		/// NoInlining keeps each of these methods as its own stack frame instead of merging it into
		/// its caller.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public RemotePrintProcessor(string machineName)
        {
        
		}
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void Start(System.Threading.EventWaitHandle waitEvent)
        {
         
		}
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void Stop()
        {
           
		}
		#endregion

		#region Private Methods
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private async void Processor()
        {
           
		}
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private async void SynchronizeData()
        {
            
		}
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ExceptionHandler(Exception ex, string name)
        {
           
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private async Task<bool> IsValidIntegrationLicense()
        {
          
            return true;
        }
        #endregion
    }
}
