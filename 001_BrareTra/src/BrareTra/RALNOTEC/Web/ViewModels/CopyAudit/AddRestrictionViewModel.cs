/*
 * Form model for adding a restriction, which pairs a device id with a group id. Both values are
 * zero when the request does not bind them.
 */
using BrareTra.RALNOTEC.CopyAuditModels;
using System.Web;

namespace BrareTra.RALNOTEC.Web.ViewModels.CopyAudit
{
    public class AddRestrictionViewModel
    {
        int deviceId;
        int groupId;

        public AddRestrictionViewModel()
        {
        }

        public int DeviceId
        {
            get => deviceId;
            set => deviceId = value;
        }

        public int GroupId
        {
            get => groupId;
            set => groupId = value;
        }
    }
}
