/*
 * Plain data for a logical printer: its key, share name, merge type and the printer it maps to.
 */
namespace BrareTra.RALNOTEC.Models
{
    public class LogicalPrinter
    {
        #region Constructors
        public LogicalPrinter() { }
        #endregion
        #region Properties

        public int LogicalPrinterId { get; set; }
        public string LogicalPrinterKey { get; set; }
        public Printer MapsToPrinter { get; set; }
        public string SharedAs { get; set; }
        public PAPrintMergeType MergeType { get; set; }
        /// <summary>
        /// Visible only inside this assembly and to subclasses.
        /// </summary>
        protected internal int MapsToDeviceId { get; set; }

        #endregion
    }
}
