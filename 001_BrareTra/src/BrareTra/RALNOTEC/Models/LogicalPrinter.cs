/*
 * Maps a logical printer, known by key and share name, to a physical Printer with a merge type.
 * MapsToDeviceId is protected internal, so only this assembly and derived types can reach it.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BrareTra.RALNOTEC.Models
{
    public class LogicalPrinter
    {
        public int LogicalPrinterId { get; set; }
        public string LogicalPrinterKey { get; set; }
        public Printer MapsToPrinter { get; set; }
        public string SharedAs { get; set; }
        public PAPrintMergeType MergeType { get; set; }
        protected internal int MapsToDeviceId { get; set; }
    }
}
