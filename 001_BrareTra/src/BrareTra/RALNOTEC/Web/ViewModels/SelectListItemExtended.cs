namespace BrareTra.RALNOTEC.Web.ViewModels
{
    /// <summary>
    /// An option of a grouped list: its text, its value and the group it is listed under (a group's parent, for
    /// the chosen group of a user group condition).
    /// </summary>
    public class SelectListItemExtended
    {
        public string Text { get; set; }
        public string Value { get; set; }
        public string Group { get; set; }
    }
}
