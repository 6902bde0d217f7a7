namespace BrareTra.RALNOTEC.Web.ViewModels.Printer
{
    /// <summary>
    /// An entry of a type-ahead list: its text, a second line, and extra data with its tooltip.
    /// </summary>
    public class TypeaheadListItemViewModel
    {
        public int Id { get; set; }
        public string DisplayName { get; set; }
        public string SecondaryDisplayName { get; set; }
        public string SupplementalData { get; set; }
        public string SupplementalInfoTooltip { get; set; }
    }
}
