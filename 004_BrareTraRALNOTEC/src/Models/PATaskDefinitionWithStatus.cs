/*
 * Pairs a task definition with its status in one model object, with a public parameterless
 * constructor and a read-write property for each part. Every accessor and the constructor are
 * marked NoInlining, so the runtime calls each one as a separate method instead of folding it into
 * its callers.
 */
#region Using Directives

using System.Linq.Expressions;
using System.Runtime.CompilerServices;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using FTLib.System;

using BrareTra;
using BrareTra.RALNOTEC.Services;


#endregion

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// class to hold the task definition together with its state
    /// </summary>
    public class PATaskDefinitionWithStatus
    {
        PATaskDefinition _taskDefinition;
        public PATaskDefinition Definition { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } [MethodImpl(MethodImplOptions.NoInlining)] set {} }

        PATaskStatus _status;
        public PATaskStatus Status { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } [MethodImpl(MethodImplOptions.NoInlining)] set {} }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PATaskDefinitionWithStatus()
        {
        }
    }
}
