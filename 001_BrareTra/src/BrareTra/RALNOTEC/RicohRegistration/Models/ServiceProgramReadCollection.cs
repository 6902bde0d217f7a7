using System;
using System.Collections.Generic;
using System.Linq;

namespace BrareTra.RALNOTEC.RicohRegistration.Models
{
    /// <summary>
    ///     Represents a list of services to read from the device. 
    /// </summary>
    public class ServiceProgramReadCollection
    {
        #region Member Variables

        /// <summary>
        /// Order is kept, and the indexer and ToString follow insertion order. Duplicates are
        /// allowed.
        /// </summary>
        private readonly List<ServiceProgram> identities;

        #endregion
        #region Construction

        /// <summary>
        ///     Initializes a new <see cref="ServiceProgramReadCollection"/> instance. 
        /// </summary>
        public ServiceProgramReadCollection()
        {
            this.identities = new List<ServiceProgram>();
        }

        /// <summary>
        ///     Initializes a new <see cref="ServiceProgramReadCollection"/> instance. 
        /// </summary>
        /// <param name="identities">
        ///     A list of <see cref="ServiceProgram"/>. 
        /// </param>
        internal ServiceProgramReadCollection(List<ServiceProgram> identities)
        {
            // The list passed in is kept, not copied, so later changes by the caller show here and
            // Add changes the caller's list.
            this.identities = identities;
        }

        #endregion
        #region Public Properties

        /// <summary>
        ///     Gets the number of service programs in the collection. 
        /// </summary>
        public Int32 Count
        {
            get { return this.identities.Count; }
        }

        /// <summary>
        ///     Retrieves the <see cref="ServiceProgram"/> at the given index. 
        /// </summary>
        /// <param name="index">
        ///     The index to retrieve. 
        /// </param>
        /// <returns>
        ///     The requested <see cref="ServiceProgram"/>.
        /// </returns>
        public ServiceProgram this[Int32 index]
        {
            // Throws ArgumentOutOfRangeException outside 0 to Count - 1.
            get { return this.identities[index]; }
        }

        #endregion
        #region Public Methods

        /// <summary>
        ///     Adds a new <see cref="ServiceProgram"/> to the collection. 
        /// </summary>
        /// <param name="identity">
        ///     The <see cref="ServiceProgram"/> to add. 
        /// </param>
        /// <returns>
        ///     The <see cref="ServiceProgramReadCollection"/> instance for chaining. 
        /// </returns>
        public ServiceProgramReadCollection Add(ServiceProgram identity)
        {
            // Null or duplicate entries are not rejected. A null entry makes ToString throw, and a
            // duplicate later makes ServiceProgramReadResult.AddResult throw, since it keys on the
            // program.
            this.identities.Add(identity);

            return this;
        }

        /// <summary>
        ///     Converts the collection to a string. 
        /// </summary>
        /// <returns>
        ///     A string representation of the instance. 
        /// </returns>
        public override string ToString()
        {
            // For example, two programs give "[A, B]", and an empty collection gives "[]".
            return "[" + String.Join(", ", this.identities.Select(x => x.ToString())) + "]";
        }

        #endregion
    }
}
