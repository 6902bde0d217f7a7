using System;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Which group members a search takes (users, printers, devices); the printer, user and copier
    /// searches read it. Written from its callers; no part declares it.
    /// </summary>
    public class GroupMemberSearchCriteria
    {
        public int Id { get; set; }
        public int CompanyId { get; set; }
        public int UserId { get; set; }
        public int GroupId { get; set; }
        public Guid GroupGuid { get; set; }
        public int GroupProfileId { get; set; }
        public int ProfileId { get; set; }
        public int GroupModelId { get; set; }
        public int GroupModelTypeId { get; set; }
        public bool AdminOnly { get; set; }
        public bool SelectUnassigned { get; set; }
        public string IPAddressSearch { get; set; }
        public string DeviceNameSearch { get; set; }
        public string LocationSearch { get; set; }
    }
}
