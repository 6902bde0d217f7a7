namespace BrareTra.RALNOTEC.WebResources.Queue
{
    /// <summary>
    /// Messages of the queue alias form (AddAliasViewModel's validation); no .resx of them is in any part.
    /// </summary>
    public class Aliases
    {
        internal Aliases() { }

        public static string AddNoPrinterError { get { return "Choose the printer that becomes the alias."; } }
    }
}
