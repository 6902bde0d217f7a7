/*
 * Plain data holder for one local printer: identity, model, location and separate black-and-white
 * and colour impression and sheet counters, with no logic of its own.
 */
using BrareTra.RALNOTEC.IDMIntegration;

namespace BrareTra.RALNOTEC.IDMIntegration
{
    class IDMLocalPrinter
    {
        public string PrinterKey { get; set; }
        public string AssetNumber { get; set; }
        public int ConnectionType { get; set; }
        /// <summary>
        /// Starts as true, so a printer counts as colour unless set otherwise.
        /// </summary>
        public bool ColorDevice { get; set; } = true;
        public string ManufacturerModel { get; set; }
        public int ImpressionCountBW { get; set; }
        public int ImpressionCountColor { get; set; }
        public int SheetCountBW { get; set; }
        public int SheetCountColor { get; set; }
        public string Location { get; set; }
    }
}
