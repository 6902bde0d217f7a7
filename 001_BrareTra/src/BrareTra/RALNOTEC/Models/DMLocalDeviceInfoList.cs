/*
 * Packages a site's printers as local device records tagged with the site's id; ForSite fills both
 * fields, converting each printer through the shared mapper and keeping the input order.
 */
using System.Collections.Generic;

namespace BrareTra.RALNOTEC.Models
{
    public class DMLocalDeviceInfoList
    {
        /// <summary>
        /// Stays null unless set, since the parameterless constructor leaves it unassigned.
        /// </summary>
        public List<DMLocalDeviceInfo> LocalDeviceInfoList;
        public string SystemId { get; set; }

        public DMLocalDeviceInfoList() {}

        /// <summary>The printers as the site's devices (member by member by name).</summary>
        public static DMLocalDeviceInfoList ForSite(System.Guid guidSite, IEnumerable<Printer> printers)
        {
            // SystemId takes the Guid's default hyphenated form; a null printers sequence makes
            // Enumerable.Select throw ArgumentNullException.
            return new DMLocalDeviceInfoList
            {
                SystemId = guidSite.ToString(),
                LocalDeviceInfoList = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(printers, p => Common.SafeMapper.Map<Printer, DMLocalDeviceInfo>(p))),
            };
        }
    }
}
