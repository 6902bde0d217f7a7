/*
 * Extends the PA7WebGridPage grid model with one extra value, CompatibleQueueId.
 */
using BrareTra.Web.Infrastructure;
using System.Web.Mvc;

namespace BrareTra.RALNOTEC.Web.ViewModels.SecureRelease
{
    public class SecureJobListViewModel : PA7WebGridPage
    {
        public int CompatibleQueueId { get; set; }
    }
}
