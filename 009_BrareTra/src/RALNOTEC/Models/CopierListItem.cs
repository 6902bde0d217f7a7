using System.Linq;

namespace BrareTra.RALNOTEC.Models
{
    public class CopierListItem
    {
        #region Constructor

        public CopierListItem()
        {            
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The copier's database ID
        /// </summary>
        public int DeviceId { get; set; }

        /// <summary>
        /// The copier's profile ID
        /// </summary>
        public int? ProfileId { get; set; }

        /// <summary>
        /// The copier's profile name
        /// </summary>
        public string ProfileName { get; set; }

        /// <summary>
        /// The copiers network name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// When not null, the ID of the release queue for the copier.  When null, it
        /// indicates the copier is a group, so it has no release queue.
        /// </summary>
        public int? ReleaseToQueueId { get; set; }

        /// <summary>
        /// The copier's model type
        /// </summary>
        public PACopierType CopierType { get; set; }

        /// <summary>
        /// The copier's unique key from the PA_Tag table, this can be used as a key to identify the copier/group.
        /// </summary>
        public string CopierKey { get; set; }

        /// <summary>
        /// The copier's parent's key from the PA_Tag table
        /// </summary>
        public string ParentKey { get; set; }

        /// <summary>
        /// The copier's description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Returns null whatever showCompanyName is, so callers must handle a null name.
        /// </summary>
        public string GetFormattedName(bool showCompanyName)
        {
            return null;
        }

        /// <summary>
        /// The copier's Company Name
        /// </summary>
        public string CompanyName { get; set; }

        /// <summary>
        /// When true, the copier is an explicit member of the group.  This is typically the
        /// case.  Sometimes a group member may not be an explicit member of the group yet
        /// still be part of that group through a membership created by another interface.
        /// </summary>
        public bool IsExplicitMember { get; set; }

        /// <summary>
        /// When true, the copier is an implicit member of a group.  This happens when a copier
        /// is a direct member of a group that is itself a member of this group.
        /// </summary>
        public bool IsImplicitMember { get; set; }
        #endregion Public Properties
    }
}
