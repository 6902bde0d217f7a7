namespace BrareTra.RALNOTEC.Web.Infrastructure
{
    /// <summary>
    /// The inline update controller as the queue screen names it (Web.Infrastructure, from the
    /// RALNOTEC controllers): the site's BrareTra.Web.Infrastructure.InlineUpdateController.
    /// </summary>
    public abstract class InlineUpdateController : BrareTra.Web.Infrastructure.InlineUpdateController
    {
    }
}
