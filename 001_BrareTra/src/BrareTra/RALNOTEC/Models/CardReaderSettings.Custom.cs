namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// The check of a custom card reader definition that Validate calls and no part declares.
    /// </summary>
    public partial class CardReaderSettings
    {
        private static bool ValidateCardDataObj(string cardReaderCustom, out string error)
        {
            error = string.IsNullOrWhiteSpace(cardReaderCustom) ? "A custom card reader format needs a definition." : null;
            return error == null;
        }
    }
}
