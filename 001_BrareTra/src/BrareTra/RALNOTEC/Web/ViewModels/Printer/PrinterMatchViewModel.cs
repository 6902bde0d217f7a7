/*
 * Carries a printer's matching rules. UpdateModel copies the four match strings and
 * ConnectionTypes onto the printer's match and attaches that match to the printer.
 */
namespace BrareTra.RALNOTEC.Web.ViewModels.Printer
{
    public class PrinterMatchViewModel
    {
        public int DeviceId { get; set; }
        public string DeviceMatch { get; set; }
        public string HostMatch { get; set; }
        public string PortMatch { get; set; }
        public string ModelMatch { get; set; }
        /// <summary>
        /// UpdateModel does not copy DeviceId or these three flags.
        /// </summary>
        public bool MatchLocal { get; set; }
        public bool MatchNetwork { get; set; }
        public bool MatchDirectIp { get; set; }

        public int ConnectionTypes { get; set; }

        /// <summary>
        /// The posted rules on the printer's match (a new one when it has none), returned for storing.
        /// </summary>
        public Models.PrinterMatch UpdateModel(Models.Printer printer)
        {
            // A printer with no match gets a new one here instead of failing on null.
            var match = printer.PrinterMatch ?? new Models.PrinterMatch();
            match.DeviceMatch = DeviceMatch;
            match.HostMatch = HostMatch;
            match.PortMatch = PortMatch;
            match.ModelMatch = ModelMatch;
            match.ConnectionTypes = ConnectionTypes;
            // Returns the same instance it attached, so the caller and printer share it.
            return printer.PrinterMatch = match;
        }
    }
}
