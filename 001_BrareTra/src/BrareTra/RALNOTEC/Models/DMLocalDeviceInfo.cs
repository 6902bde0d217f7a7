/*
 * Holds one local device's record as settable properties (identity, connection details, color and
 * duplex flags, usage counts and a modification time), with no logic of its own.
 */
using System;
using System.Web;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BrareTra.RALNOTEC.Models
{
    public class DMLocalDeviceInfo
    {
        public int DeviceId { get; set; }

        public string AssetNumber { get; set; }

        public int PrinterType { get; set; }

        public int ConnectionType { get; set; }

        public string Port { get; set; }

        public int IpPort { get; set; }

        public string IPAddress { get; set; }

        public bool ColorDevice { get; set; }

        public bool DuplexDevice { get; set; }

        public string ManufacturerModel { get; set; }

        public string DeviceName { get; set; }

        /// <summary>
        /// mac address
        /// </summary>
        public string MACAddress { get; set; }

        public string Location { get; set; }

        /// <summary>
        /// Sheet and impression counts are separate black-and-white and color int fields, and
        /// nothing here derives one from another or checks their range.
        /// </summary>
        public int SheetCountBW { get; set; }

        public int SheetCountColor { get; set; }

        public int ImpressionCountBW { get; set; }

        public int ImpressionCountColor { get; set; }

        /// <summary>
        /// Not nullable, so an unset value reads as DateTime.MinValue.
        /// </summary>
        public DateTime DateModified { get; set; }
    }
}
