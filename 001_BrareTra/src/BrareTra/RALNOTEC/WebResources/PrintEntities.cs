namespace BrareTra.RALNOTEC.Web.Resources
{
    /// <summary>
    /// Texts of the printer screens' lists (the colour matching quality levels of the bulk pages).
    /// </summary>
    public class PrintEntities
    {
        internal PrintEntities() { }

        public static string PrinterColorCapabilities_NotRated { get { return "Not rated"; } }
        public static string PrinterColorCapabilities_Low { get { return "Low"; } }
        public static string PrinterColorCapabilities_High { get { return "High"; } }
    }

    /// <summary>
    /// Texts of the pages' lists (the printer chooser's entry for all printers).
    /// </summary>
    public class PageText
    {
        internal PageText() { }

        public static string AvailableReports_AllPrinters { get { return "All printers"; } }
    }
}
