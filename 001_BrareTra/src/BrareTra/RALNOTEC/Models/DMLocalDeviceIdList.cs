/*
 * Carries a list of integer local device ids together with one system id string.
 */
using System.Collections.Generic;
using System.Web;

namespace BrareTra.RALNOTEC.Models
{
    public class DMLocalDeviceIdList
    {
        public List<int> DMLocalDeviceIds { get; set; }

        public string SystemId { get; set; }
    }
}
