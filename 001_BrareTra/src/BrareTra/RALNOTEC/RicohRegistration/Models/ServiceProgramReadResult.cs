using System;
using System.Collections.Generic;
using System.Linq;

namespace BrareTra.RALNOTEC.RicohRegistration.Models
{
    /// <summary>
    ///     Represents the result of reading a set of service programs. 
    /// </summary>
    public class ServiceProgramReadResult
    {
        #region Member Variables

        /// <summary>
        /// Keyed by the program instance, so lookups rely on ServiceProgram's equality. Each
        /// program may appear only once.
        /// </summary>
        private readonly Dictionary<ServiceProgram, ResultEntry> results;

        #endregion
        #region Construction

        internal ServiceProgramReadResult()
        {
            this.results = new Dictionary<ServiceProgram, ResultEntry>();
        }

        #endregion
        #region Indexers

        internal ResultEntry this[ServiceProgram serviceProgram]
        {
            // Throws KeyNotFoundException if the program was not read.
            get { return this.results[serviceProgram]; }
        }

        #endregion
        #region Public Methods

        /// <summary>
        ///     Retrieves the value for the given <see cref="ServiceProgram"/>. 
        /// </summary>
        /// <typeparam name="T">
        ///     The type of <see cref="ServiceProgram"/>. 
        /// </typeparam>
        /// <param name="serviceProgram">
        ///     The <see cref="ServiceProgram"/> to retrieve the value for. 
        /// </param>
        /// <returns>
        ///     The value. 
        /// </returns>
        public T GetValue<T>(ServiceProgram<T> serviceProgram)
        {
            // The stored value was parsed by the program itself, so the cast matches T unless the
            // parse returned another type.
            return (T)this.results[serviceProgram].Value;
        }

        /// <summary>
        ///     Retrieves the value for the given <see cref="ServiceProgram"/>. 
        /// </summary>
        /// <param name="serviceProgram">
        ///     The <see cref="ServiceProgram"/> to retrieve the value for. 
        /// </param>
        /// <returns>
        ///     The value. 
        /// </returns>
        public T GetValue<T>(ServiceProgram serviceProgram)
        {
            // The caller chooses T; a mismatch with the stored value's type throws
            // InvalidCastException.
            return (T)this.results[serviceProgram].Value;
        }

        /// <summary>
        ///     Converts the value to a string. 
        /// </summary>
        /// <returns>
        ///     A string representation of the instance. 
        /// </returns>
        public override string ToString()
        {
            // Lists only the programs that were read, not their values.
            return "[" + String.Join(", ", this.results.Select(x => x.Key.ToString())) + "]";
        }

        #endregion
        #region Internal Methods

        internal void AddResult(ServiceProgram serviceProgram, byte[] rawBytes, bool isBigEndian, string type)
        {
            // Parses immediately, so a parse failure adds nothing. Dictionary.Add throws if this
            // program was already added.
            this.results.Add(serviceProgram, new ResultEntry(serviceProgram.FromArray(rawBytes, isBigEndian), isBigEndian, type));
        }

        #endregion
        #region Result Entry Class

        internal class ResultEntry
        {
            #region Member Variables

            private readonly bool isBigEndian;
            private readonly string type;
            private readonly object value;

            #endregion
            #region Construction

            public ResultEntry(object value, bool isBigEndian, string type)
            {
                this.value = value;
                this.isBigEndian = isBigEndian;
                this.type = type;
            }

            #endregion
            #region Public Properties

            public bool IsBigEndian
            {
                get { return this.isBigEndian; }
            }

            public string Type
            {
                get { return this.type; }
            }

            public object Value
            {
                get { return this.value; }
            }

            #endregion
            #region Public Methods

            public override string ToString()
            {
                // Throws if the parsed value was null.
                return this.value.ToString();
            }

            #endregion
        }

        #endregion
    }
}
