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
    public partial class ClientCallsPerSecond : PerformanceCounter
    {
        public ClientCallsPerSecond(string categoryName)
            : base(categoryName)
        {
        }
    }
}
