using BrareTra.RALNOTEC.ClientServices.Infrastructure;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using System;
using System.Net.Http;
using System.Web;
using System.Web.Http;

namespace BrareTra.RALNOTEC.ClientServices.Controllers
{
    /// <summary>
    /// Every action here requires HTTPS, and each one reads the authentication parameters that
    /// TorvibexAuthentication leaves in the route data.
    /// </summary>
    [RequireHttps]
    [RoutePrefix("printapi/v1/localdevices")]
    public class LocalDeviceController : BaseController
    {
        ISettingsService _settingsService;

        IPrinterService _printerService;

        public LocalDeviceController(ISettingsService settingsService, IPrinterService printerService)
        {
            // Null dependencies fail at construction rather than on the first request.
            if (settingsService == null)
                throw new ArgumentNullException(nameof(settingsService));
            _settingsService = settingsService;
            if (printerService == null)
                throw new ArgumentNullException(nameof(printerService));
            _printerService = printerService;
        }

        [TorvibexAuthentication]
        [Route("getlist")]
        public IHttpActionResult GetList()
        {
            // The cast assumes the authentication attribute stored a MireniaAuthParams under
            // ParamNamePaAuth. Without it, a null entry would fail at the GuidSite read.
            MireniaAuthParams authParams = (MireniaAuthParams)this.RequestContext.RouteData.Values[ParamNamePaAuth];
            Guid guidSite = authParams.GuidSite;
            string computer = authParams.ComputerName;
            // .Result blocks the request thread until the async lookup finishes. The 0 arguments
            // are passed as they stand.
            var localprinters = _settingsService.GetLocalPrintersForSiteAndCompAsnc(0, guidSite, 0, computer).Result;
            return Ok(localprinters);
        }

        [TorvibexAuthentication]
        [Route("getdeviceinfo")]
        public IHttpActionResult GetLocalPrinterById([FromUri] params int[] ids)
        {
            MireniaAuthParams authParams = (MireniaAuthParams)this.RequestContext.RouteData.Values[ParamNamePaAuth];
            Guid guidSite = authParams.GuidSite;
            // The site comes from the authenticated caller rather than the query, so the lookup is
            // confined to that site.
            var localprinters = _printerService.GetLocalDeviceInfoForSiteByIds(guidSite, ids);
            return Ok(localprinters);
        }

    }
}
