namespace BrareTra.Web.Infrastructure
{
    /// <summary>
    /// The site section a page belongs to (ViewBag.SectionFolder), and its category (ViewBag.SectionCategory).
    /// </summary>
    public enum PA7Section
    {
        Task
    }

    public enum PA7SectionCategory
    {
        Tasks
    }
}
