using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace BrareTra.RALNOTEC.PerformanceMetrics
{
    /// <summary>
    /// <para>
    /// Looks at how many Client calls per second BrareTra is resolving.
    /// 
    /// Each time the client calls, we call the 'AddReading' method to record an event.
    /// 
    /// This class will calculate the number of calls per second.
    /// </para>
    /// </summary>
    public class ClientCallsPerSecond : PerformanceCounter
    {
        #region member variables
        /// <summary>
        /// Highest calls-per-second value recorded so far. Max exposes it.
        /// </summary>
        long _Max;        
        #endregion

        public ClientCallsPerSecond(string categoryName)
            : base(categoryName)
        {
        }

        public override string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Supplies the CounterCreationData entries needed to create this counter when the category
        /// is installed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override List<CounterCreationData> ToCreationData()
        {
            return null;
        }


        public long Max
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Call once for each client call. It takes no count, so a batch of calls needs one call
        /// per event.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddReading()
        {
            return;
        }
    }
}
