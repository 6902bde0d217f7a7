/*
 * Row model for one copier device in a list, holding its profile, name and serial number along
 * with a Supported flag derived from the copier type.
 */
using System;
using System.Web;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDevice
{
    public class CopierListItemViewModel
    {
        public int DeviceId { get; set; }
        public PACopierType Type { get; set; }
        public int? ProfileId { get; set; }
        public string ProfileName { get; set; }
        public string Name { get; set; }
        public string SerialNumber { get; set; }

        /// <summary>
        /// True only for the same eight copier types that EmbeddedFactory.ControllerForType maps to
        /// a controller; any other type yields false. Checking this first lets callers avoid that
        /// method's exception.
        /// </summary>
        public bool Supported
        {
            get
            {
                return Type == PACopierType.Xerox ||
                       Type == PACopierType.Ricoh ||
                       Type == PACopierType.Canon ||
                       Type == PACopierType.Kyocera ||
                       Type == PACopierType.HughesNetwork ||
                       Type == PACopierType.Fuji ||
                       Type == PACopierType.Saveq ||
                       Type == PACopierType.Savin;
            }
        }
    }
}
