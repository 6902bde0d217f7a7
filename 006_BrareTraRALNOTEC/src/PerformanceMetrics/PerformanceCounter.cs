using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace BrareTra.RALNOTEC.PerformanceMetrics
{
    /// <summary>
    /// Wraps one system counter. Subclasses give its Name and its creation data, and Open binds it
    /// to the installed category.
    /// </summary>
    public abstract class PerformanceCounter
    {
        /// <summary>
        /// Category that this counter belongs to
        /// </summary>
        public string Category { get; private set; }

        /// <summary>
        /// Name of the performance counter
        /// </summary>
        public abstract string Name { get; }

        /// <summary>
        /// Current Value
        /// </summary>
        public virtual float Value { get => _systemCounter.NextValue(); }

        /// <summary>
        /// A single performance counter can contain multiple instances (or buckets)
        /// for example a CPU usage counter can contain seperate instances for each CPU core.
        /// This allows them to be viewed individually or as a collection. 
        /// </summary>
        private string _instanceName = string.Empty;

        /// <summary>
        /// Stays null until Open is called, so reading Value or adding a reading before Open
        /// throws.
        /// </summary>
        protected System.Diagnostics.PerformanceCounter _systemCounter;

        static PerformanceCounter _instance;

        /// <summary>
        /// The category name must match the installed category for Open to find this counter.
        /// </summary>
        protected PerformanceCounter(string categoryName)
        {
            Category = categoryName;
        }

        /// <summary>
        /// Creates the writable system counter.
        /// </summary>
        public virtual void Open()
        {
            // Passing false opens the counter writable, which Increment and IncrementBy need. It
            // throws if the category or the counter name is not installed.
            _systemCounter = new System.Diagnostics.PerformanceCounter(Category, Name, _instanceName, false);
        }

        /// <summary>
        /// Convert to a CounterCreationData object to be added to the CounterCreationDataCollection.
        /// </summary>
        public abstract List<CounterCreationData> ToCreationData();
    }
}
