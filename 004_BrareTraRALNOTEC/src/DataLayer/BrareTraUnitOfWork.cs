using BrareTra.Common.DataLayer;
using System;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Overrides the base unit of work. Attach and Commit here have empty bodies, so calling them
    /// through this type leaves entities and pending changes as they are.
    /// </summary>
    internal class BrareTraUnitOfWork : EFUnitOfWork
    {
        #region Public Methods
		
        /// <summary>
        /// Attach the entity to the current context
        /// Normally required if the entity was created by another context
        /// </summary>
        /// <param name="entity">The entity</param>
        public override void Attach(Object entity)
        {
        }
		
        /// <summary>
        /// Commit any changes to the unit of work
        /// </summary>
        public override void Commit()
        {
        }

        #endregion
    }
}
