using System;

namespace BrareTra.RALNOTEC.ClientServices
{
    /// <summary>
    /// An application name and behavior for processing system hooks
    /// </summary>
    [Serializable]
    public class Application
    {
        /// <summary>
        /// Gets or sets the system process name.
        /// </summary>
        public string ProcessName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to ignore the application.  
        /// If true this application will operate normally.
        /// </summary>
        public bool Ignore { get; set; }

        /// <summary>
        /// Gets or sets the presence and print hooker behavior flags for the application process.  
        /// <para>0 = Allow all</para>
        /// <para>1 = Block dialog boxes</para>
        /// <para>2 = Block Presence detection</para>
        /// <para>3 = Block both</para>
        /// </summary>
        public int BehaviorFlags { get; set; }
    }
}
