
namespace BrareTra.RALNOTEC.Models
{
    public class CopierListItem
    {
        public int DeviceId { get; set; }
        /// <summary>
        /// Currently attached profile, or null if none is attached.
        /// </summary>
        public int? ProfileId { get; set; }
        public string ProfileName { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Specifically, the released jobs will be "pushed" to that queue when the copier is assigned.
        /// </summary>
        public int? ReleaseToQueueId { get; set; }
        public PACopierType CopierType { get; set; }
        /// <summary>
        /// A unique key, different for every physical device, that can identify it from others _while_ the Windows Service is running.
        /// 
        /// For the MFP copier service, this is the serial number.  For the DWS copier service, this is the impression.
        /// </summary>
        public string CopierKey { get; set; }
        /// <summary>
        /// The device this device is attached to.  Used to identify MFP copiers attached to DWS MFDs.
        /// </summary>
        public string ParentKey { get; set; }
        public string Description { get; set; }
        public string CompanyName { get; set; }

        /// <summary>
        /// This always returns null and ignores showCompanyName.
        /// </summary>
        public string GetFormattedName(bool showCompanyName)
        {
            return null;
        }

        /// <summary>
        /// Both flags are independent settable booleans, and nothing here prevents both from being
        /// true.
        /// </summary>
        public bool IsExplicitMember { get; set; }
        public bool IsImplicitMember { get; set; }
    }	
}
