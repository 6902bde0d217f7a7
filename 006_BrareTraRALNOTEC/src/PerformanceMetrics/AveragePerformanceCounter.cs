using System.Collections.Generic;
using System.Diagnostics;

namespace BrareTra.RALNOTEC.PerformanceMetrics
{
    /// <summary>
    /// A running average: each reading adds its value to the counter and one sample to the base
    /// counter beside it, and the system divides the one by the other.
    /// </summary>
    public abstract class AveragePerformanceCounter : PerformanceCounter
    {
        protected System.Diagnostics.PerformanceCounter _baseCounter;

        protected AveragePerformanceCounter(string categoryName)
            : base(categoryName)
        {
        }

        public string BaseName => Name + "Base";

        public override void Open()
        {
            base.Open();
            _baseCounter = new System.Diagnostics.PerformanceCounter(Category, BaseName, false);
        }

        /// <summary>
        /// The average counter must be followed directly by its base in the category.
        /// </summary>
        public override List<CounterCreationData> ToCreationData()
        {
            return new List<CounterCreationData>()
            {
                new CounterCreationData(Name, Name, PerformanceCounterType.AverageCount64),
                new CounterCreationData(BaseName, BaseName, PerformanceCounterType.AverageBase)
            };
        }

        public void AddReading(long value)
        {
            _systemCounter.IncrementBy(value);
            _baseCounter.Increment();
        }
    }
}
