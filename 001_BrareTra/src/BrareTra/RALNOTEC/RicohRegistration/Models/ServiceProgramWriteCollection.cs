using System.Collections.Generic;

namespace BrareTra.RALNOTEC.RicohRegistration.Models
{
    /// <summary>
    /// Service programs with the values to write to them, in the order they are written.
    /// </summary>
    public class ServiceProgramWriteCollection
    {
        private readonly List<KeyValuePair<ServiceProgram, object>> entries = new List<KeyValuePair<ServiceProgram, object>>();

        public int Count
        {
            get { return entries.Count; }
        }

        public KeyValuePair<ServiceProgram, object> this[int index]
        {
            get { return entries[index]; }
        }

        public ServiceProgramWriteCollection Add<T>(ServiceProgram<T> program, T value)
        {
            entries.Add(new KeyValuePair<ServiceProgram, object>(program, value));
            return this;
        }
    }
}
