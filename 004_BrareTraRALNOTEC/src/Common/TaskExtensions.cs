/*
 * Blocks until one task or a set of tasks finishes, then swallows any failure that
 * ProcessFlowGotErrorExceptions does not flag, so only flagged errors reach the caller. For an
 * AggregateException, nested aggregates are flattened first, and the whole original exception is
 * rethrown if any one inner exception is flagged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace BrareTra.RALNOTEC.Common
{
	internal static partial class TaskExtensions
	{
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void WaitNoCancelError(this Task task)
		{
			try
			{
				task.Wait();
			}
			catch (AggregateException ex)
			{
				if (ex.Flatten().InnerExceptions.Any(ProcessFlowGotErrorExceptions))
					throw;
			}
			catch (Exception ex)
			{
				if (ProcessFlowGotErrorExceptions(ex))
					throw;
			}
		}

		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void WaitAllNoCancelError(this IEnumerable<Task> taskList)
		{
			try
			{
				// ToList enumerates the sequence once before WhenAll, and waiting on the combined
				// task reports every faulted task's exceptions inside one AggregateException.
				Task.WhenAll(taskList.ToList()).Wait();
			}
			catch (AggregateException ex)
			{
				if (ex.Flatten().InnerExceptions.Any(ProcessFlowGotErrorExceptions))
					throw;
			}
			catch (Exception ex)
			{
				if (ProcessFlowGotErrorExceptions(ex))
					throw;
			}
		}
	}
}
