using System.Runtime.InteropServices;

namespace BrareTra.Common
{
    /// <summary>
    /// Contains pointers to NATIVE functions 
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct NativeLoggingCallbackCollection
    {
        /// <summary>
        /// Function to call when using the Verbose level.
        /// </summary>
        [MarshalAs(UnmanagedType.FunctionPtr)]
        public LoggingCallback TraceCallback;

        /// <summary>
        /// Function to call when using the Debug level.
        /// </summary>
        [MarshalAs(UnmanagedType.FunctionPtr)]
        public LoggingCallback DebugCallback;

        /// <summary>
        /// Function to call when using the Information level.
        /// </summary>
        [MarshalAs(UnmanagedType.FunctionPtr)]
        public LoggingCallback InfoCallback;

        /// <summary>
        /// Function to call when using the Warning level.
        /// </summary>
        [MarshalAs(UnmanagedType.FunctionPtr)]
        public LoggingCallback WarningCallback;

        /// <summary>
        /// Function to call when using the Error level.
        /// </summary>
        [MarshalAs(UnmanagedType.FunctionPtr)]
        public LoggingCallback ErrorCallback;
    }
}
