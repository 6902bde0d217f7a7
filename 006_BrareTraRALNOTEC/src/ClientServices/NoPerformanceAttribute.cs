/*
 * Declares an empty marker attribute for classes and methods, so only its presence carries
 * meaning.
 */
using System;
using System.Web;
using System.Runtime.CompilerServices;

namespace BrareTra.RALNOTEC.ClientServices
{
    /// <summary>
    /// Inherited = true makes the mark carry over to derived classes and overriding methods.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, Inherited = true)]
    public class NoPerformanceAttribute : Attribute
    {
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public NoPerformanceAttribute() { }
    }
}
