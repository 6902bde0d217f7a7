/*
 * Describes a physical printer that serves as a queue alias, with its id, name, connection type,
 * host, port and share name.
 */
namespace BrareTra.RALNOTEC.Models
{
    public class QueueAliasListItem
    {
        public int PhysicalPrinterId { get; set; }
        public string PhysicalPrinterName { get; set; }
        /// <summary>The printer that is the alias, as the queue screen's answers name it.</summary>
        public int AliasId => PhysicalPrinterId;
        /// <summary>
        /// Builds a new Printer on every read from the id and name alone, so changes made to it
        /// never reach this item.
        /// </summary>
        public Printer Alias => new Printer { DeviceId = PhysicalPrinterId, Name = PhysicalPrinterName };
        public PAPrintConnectType PhysicalPrinterConnectType { get; set; }
        public string PhysicalPrinterHost { get; set; }
        public string PhysicalPrinterPort { get; set; }
        public string PhysicalPrinterSharedAs { get; set; }

        public QueueAliasListItem() {
        }
    }
}
