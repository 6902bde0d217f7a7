using System.Linq;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// Contains a single record from the <see cref="BrareTra.RALNOTEC.SPs.GetCopierCounts"/> 
    /// stored procedure, contains the type of copier and the number of copiers mapped to a 
    /// queue of that type.
    /// </summary>
    public class CopierCount
    {
        #region member variables

        /// <summary>
        /// One row per copier type as returned by GetCopierCounts; a type with no mapped queues may
        /// simply have no row.
        /// </summary>
        private PACopierType _copierType;
        /// <summary>
        /// Number of copiers of this type mapped to a queue, taken from the stored procedure row.
        /// </summary>
        private int _count;

        #endregion

        #region instance properties

        /// <summary>
        /// CopierType
        /// </summary>
        public PACopierType CopierType
        {
            get { return this._copierType; }
            set { this._copierType = value; }
        }

        /// <summary>
        /// Count
        /// </summary>
        public int Count
        {
            get { return this._count; }
            set { this._count = value; }
        }

        #endregion
    }
}
