/*
 * Serves copier data under printapi/copiers to authenticated callers. It lists the copiers under a
 * parent, fetches one copier by type and key, and builds a session bundle for a copier. Lookups go
 * through the copier service, and a missing copier returns 404 before any further work.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Http;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Licensing;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.ClientServices.Controllers
{
    [RoutePrefix("printapi/copiers")]
    [Authorize]
    public class CopiersController : BaseController
    {
        private ICopierService _copierService;
        private ICustomFieldService _customFieldService;
        private IPaperSizeService _paperSizeService;
        private ISettingsRetrieveService _settingsService;
        private IEmbeddedService _embeddedService;

        public CopiersController(ICopierService copierService, ICustomFieldService customFieldService, IPaperSizeService paperSizeService, ISettingsRetrieveService settingsService, IEmbeddedService embeddedService)
        {
            _copierService = copierService;
            _customFieldService = customFieldService;
            _paperSizeService = paperSizeService;
            _settingsService = settingsService;
            _embeddedService = embeddedService;
        }

        [Route("{copierType}/list/{parentName}")]
        public IHttpActionResult GetCopiers(PACopierType copierType, string parentName)
        {
            return Ok(_copierService.GetCopiersForParent(copierType, parentName));
        }

        [Route("{copierType}/{copierKey}")]
        public IHttpActionResult GetCopier(PACopierType copierType, string copierKey)
        {
            var copier = GetCopierImpl(copierType, copierKey);
            if (copier == null)
                return NotFound();
            return Ok(copier);
        }

        [Route("{copierType}/{copierKey}/session")]
        public async Task<IHttpActionResult> GetCopierSessionAsync(PACopierType copierType, string copierKey)
        {
            // The copier with what a session at it needs: the custom fields, the priced paper
            // sizes and the settings the client's screens show.
            var copier = GetCopierImpl(copierType, copierKey);
            // Checking for null first keeps the custom field, paper size and settings queries from
            // running for an unknown copier.
            if (copier == null)
                return NotFound();
            // The bundle is built on a thread-pool thread via Task.Run, with paper sizes mapped
            // list-to-list into pricing sizes and system settings mapped down to CommonSettings;
            // ConfigureAwait(false) lets the rest run without the request context.
            return Ok(await Task.Run(() => new CopierSession
            {
                Copier = copier,
                AllFields = new CustomFieldMapper().MapToModel(_customFieldService.GetAllFields()),
                AllSizes = SafeMapper.Map<List<PaperSize>, List<PricingPaperSize>>(_paperSizeService.GetAllPaperSizes()),
                Settings = SafeMapper.Map<SystemSettings, CommonSettings>(_settingsService.GetAllSettings(false)),
            }).ConfigureAwait(false));
        }

        /// <summary>
        /// Shared by GetCopier and GetCopierSessionAsync so both resolve a copier the same way; a
        /// null result means no copier matches that type and key.
        /// </summary>
        private Copier GetCopierImpl(PACopierType copierType, string copierKey)
        {
            return _copierService.GetCopier(copierType, copierKey);
        }
    }
}
