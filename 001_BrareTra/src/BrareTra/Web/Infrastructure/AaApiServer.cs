using System.Collections.Generic;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.Web.Infrastructure
{
    /// <summary>
    /// The API servers as a signed-in user of the admin site sees them. This program keeps no rights
    /// by server: every user a screen lets in sees every queue server. Written from its callers.
    /// </summary>
    public class AaApiServer
    {
        public AaApiServer(SiteUser user)
        {
        }

        public List<ApiServer> GetApiServers()
        {
            return new QueueService().GetQueueServers();
        }
    }
}
