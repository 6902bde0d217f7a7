#region Using Directives

using System.Linq;

using System.Runtime.CompilerServices;

using System.Windows.Forms;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

using BrareTra;
using BrareTra.RALNOTEC.Services;
using BrareTra.RALNOTEC.WCF;


using LogicArts.Utilities;

#endregion

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// One logical printer seen from a host, with flags for presence, sharing and whether its data
    /// comes from a remote device.
    /// </summary>
    public class LogicalPrinterInfo
    {
        string __myHost;
        string __myKey;
        bool __isRemote ;
        static LogicalPrinterInfo current;

        /// <summary>
        /// NoInlining keeps each member its own call, so the JIT never folds its body into a caller
        /// and it stays visible in stack traces.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LogicalPrinterInfo()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void BuildKey(string deviceName, string host)
        {
        }

        public bool IsPresent { [MethodImpl(MethodImplOptions.NoInlining)] get { return true; } }

        public bool IsShared { [MethodImpl(MethodImplOptions.NoInlining)] get { return true; } }

        /// <summary>
        /// Physical Share is running remotely or getting its data from a remote device
        /// </summary>
        public bool IsRemote { [MethodImpl(MethodImplOptions.NoInlining)] get { return true; } }

        public string LogicalHost { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } }

        public string LogicalKey { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } [MethodImpl(MethodImplOptions.NoInlining)] set {} }
        /// <summary>
        /// Name as shared, we could get this from the port name, but its is legit to share it with a different name
        /// </summary>
        public string SharedAs { [MethodImpl(MethodImplOptions.NoInlining)] get { return null;  } [MethodImpl(MethodImplOptions.NoInlining)] set {} }

        /// <summary>
        /// IsRemoteConnection has a setter, so it can be assigned apart from IsRemote, which is
        /// read-only.
        /// </summary>
        public bool IsRemoteConnection { [MethodImpl(MethodImplOptions.NoInlining)] get { return true; } [MethodImpl(MethodImplOptions.NoInlining)] set { } }
    }
}
