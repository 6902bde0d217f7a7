using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using BrareTra.RALNOTEC.ClientServices;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.ViewModels.Printer;
using BrareTra.Web.Infrastructure;
using NLog;
using BrareTra.RALNOTEC.Web.ViewModels.Queue;
using EditViewModel = BrareTra.RALNOTEC.Web.ViewModels.Printer.EditViewModel;
using IndexViewModel = BrareTra.RALNOTEC.Web.ViewModels.Printer.IndexViewModel;

namespace BrareTra.RALNOTEC.Web.Controllers
{
    [AuthorizeQUASATOSecurity (RequirePolicy = PAPolicies.CanManagePrinters)]
    public class PrinterController : InlineUpdateController
    {
        static readonly Logger NLogLogger = LogManager.GetCurrentClassLogger();
        private readonly IPrintProfileService _printerProfileService;
        private readonly IPrinterService _printerService;
        private readonly IQueueService _queueService;
        private readonly IWebApiServiceFactory _webApiService;

        public PrinterController(IPrinterService printerService, IPrintProfileService printerProfileService,
            IQueueService queueService, IWebApiServiceFactory webApiService)
        {
            this._printerService = printerService;
            this._printerProfileService = printerProfileService;
            _queueService = queueService;
            this._webApiService = webApiService;
        }


        [AjaxOrChildActionOnly]
        [HttpGet]
        public ActionResult Create()
        {
            return
                View(
                    new CreateViewModel
                    {
                        PrinterProfile = (this._printerProfileService.List().Where(x => x.Id > 1).Select(x => new SelectListItem {Text = x.Name, Value = x.Id.ToString()})
                            .ToList()),
                        ConnectionSettings = new ConnectionSettingsViewModel()
                    });
        }

        [HttpPost]
        [AjaxOnly]
        [ValidateAntiForgeryToken]
        public ActionResult Create(CreateViewModel toCreate)
        {
            if (ModelState.IsValid)
            {
                var result = this._printerService.Add(toCreate.UpdateModel(null));
                if (result.IsSuccess)
                {
                    return PartialView("_CreateSuccess", result.Data);
                }
                ModelState.AddModelError("ValidateResult", result);
                return PartialView("_CreateModal", toCreate);
            }
            return PartialView("_CreateModal", toCreate);
        }

#if PRINTER_DEVICE_PROPERTIES

        [HttpPost]
        [AjaxOnly]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> DeleteLinkedPrinter(int id)
        {
            if (ModelState.IsValid)
            {
                // Unmatching works by relinking the printer to profile 1 through the web API, not
                // by deleting a record.
                var matchResult = await _webApiService.Queue.MatchPrinterToProfile(new UpdateLinkedPrinterRequest()
                {
                    PrinterId = id,
                    NewProfileId = 1
                });

                if (!matchResult.Validation.IsSuccess)
                    ModelState.AddModelError("ValidateResult", matchResult.Validation);
            }
            else
            {
                ModelState.AddModelError("NoMatch", "UnmatchPrinter_Error");
            }

            // The modal is rebuilt from the stored printer after the call, so it shows the state
            // as saved, not the values that were posted.
            return PartialView("_UnmatchPrinterModal", this.BuildEditViewModel(id));
        }

#else
        /// <summary>
        /// Removes a logical printer (a printer as one computer prints to it) from its physical printer.
        /// </summary>
        [HttpPost]
        [AjaxOnly]
        [ValidateAntiForgeryToken]
        public Task<ActionResult> DeleteLinkedPrinter(int id)
        {
            var result = _printerService.DeleteLogical(id);
            return Task.FromResult<ActionResult>(Json(new { success = result.Success, errors = result.Errors.Select(e => e.Message) }));
        }

#endif
        [AjaxOrChildActionOnly]
        public ActionResult LogicalPrintersList(int deviceId)
        {
            return PartialView("_LogicalPrintersList", this.GetLogicalPrinters(deviceId));
        }

        [HttpPost]
        [AjaxOnly]
        [ValidateAntiForgeryToken]
        public ActionResult Delete(int id)
        {
            if (ModelState.IsValid)
            {
                // The modal shows the printer as it was: its view model is built before the delete.
                var deleted = this.BuildEditViewModel(id);
                this._printerService.Remove(id);
                return PartialView("_DeleteModal", deleted);
            }
            else
            {
                ModelState.AddModelError("NoDelete", "Delete_Error");
            }
            return PartialView("_DeleteModal", this.BuildEditViewModel(id));
        }


        [HttpGet]
        public ActionResult Edit(int id)
        {
            return View(this.BuildEditViewModel(id));
        }

        [HttpGet]
        [AjaxOnly]
        public ActionResult EditPrinterMatchSettings(int id)
        {
            return PartialView("_PrinterMatchSettings", this.BuildEditViewModel(id));
        }

        /// <summary>
        /// Update the printer/device auto matching configuration values
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [AjaxOnly]
        public ActionResult EditPrinterMatchSettings(PrinterMatchViewModel matchViewModel, int id, bool runAutoMerge = false)
        {
            if (ModelState.IsValid)
            {
                var printer = _printerService.Get(id);
                if (printer == null)
                {
                    ModelState.AddModelError("NoMatch", "Learning_UpdateError");
                }
                else
                {
                    // matchViewModel.UpdateModel applies the posted settings onto the loaded
                    // printer; runAutoMerge is handed to the service unchanged.
                    _printerService.UpdatePrinterMatching(id, matchViewModel.UpdateModel(printer), runAutoMerge);
                }
            }
            return PartialView("_PrinterMatchSettings", this.BuildEditViewModel(id));
        }

        [HttpGet]
        [AjaxOnly]
        public ActionResult EditConnectionSettings(int id)
        {
            // Get's result is mapped with no null check, so an unknown id makes the mapping
            // receive null.
            return PartialView("_PrinterConnectionSettings",
                _printerService.Get(id).MapToViewModel<ConnectionSettingsViewModel>());
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        [AjaxOnly]
        public ActionResult EditConnectionSettings(ConnectionSettingsViewModel toUpdate, int id)
        {
            // The printer is loaded before validation so the view can be rebuilt from stored
            // values even when the post is rejected.
            var printer = _printerService.Get(id);
            if (ModelState.IsValid)
            {
                printer = _printerService.UpdateConnectionSettings(printer, toUpdate);
            }

            return PartialView("_PrinterConnectionSettings", printer.MapToViewModel<ConnectionSettingsViewModel>());
        }

        [HttpGet]
        public ActionResult Index()
        {
            return View(new IndexViewModel
            {
                PrinterProfile =
                    this._printerProfileService.List()
                        .Where(x => x.Id > 1)
                        .Select(
                            p =>
                                new SelectListItem {Text = p.Name, Value = p.Id.ToString()})
                        .ToList(),
                SearchPagingInfo = new PagingInfo {Term = string.Empty},
                ConnectionTypeFilter = -1,
            });
        }

        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult PrinterListing(bool isFiltered = false, int printerProfileFilterId = 0, int connectionTypeFilter = -1)
        {
            if (isFiltered)
            {
                return this.Search(new PagingInfo { Term = string.Empty }, string.Empty, printerProfileFilterId, connectionTypeFilter, 0, 0, 0);
            }
            return PartialView("_GridPartialView");
        }

        [AjaxOrChildActionOnly]
        public ActionResult Search(PagingInfo pagingInfo, string textFilter, int printerProfileIdFilter, int connectionTypeFilter,
            int enhancedColorMatching, int colorDevice, int duplexDevice)
        {
            var currentSearchNumberOfRowsPerPage = pagingInfo.NumberOfRowsPerPage;

            // The service is always asked for the first page of 25 rows, whatever paging the
            // client sent; the client's rows-per-page is put back on pagingInfo before returning
            // so the grid keeps its own setting.
            pagingInfo.NumberOfRowsPerPage = 25;
            pagingInfo.CurrentPage = 0;
            pagingInfo.Term = textFilter;

            int totalItems;
            var printerListItems = this._printerService.Search(
                new PrinterSearchCriteria(textFilter)
                {
                    PrinterProfileId = printerProfileIdFilter,
                    ConnectionType = (PAPrintConnectType)connectionTypeFilter
                }, pagingInfo, out totalItems);
            pagingInfo.TotalItems = totalItems;

            pagingInfo.NumberOfRowsPerPage = currentSearchNumberOfRowsPerPage;

            return this.View(new IndexViewModel
            {
                Printers = printerListItems,
                SearchCriteria = textFilter,
                ConnectionType = (PAPrintConnectType)connectionTypeFilter
            });
        }


#if PRINTER_DEVICE_PROPERTIES
        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult BulkPrinterUpdate()
        {
            var printerProfiles = this._printerProfileService.List();

            return View(new BulkPrinterUpdateViewModel
            {
                TextFilter = string.Empty,
                ConnectionTypeFilter =
                    QUASATOSelectListItems.GetSelectListItemsForEnum<PAPrintConnectType>()
                        .Where(x => Convert.ToInt32(x.Value) > -1)
                        .ToList(),
                EnhancedColorMatchingQualityFilter = GetColorMatchingQualityList().SkipWhile(x => x.Value == "0").ToList(),
                ColorDevice = true,
                DuplexDevice = true,

                PrinterProfile = printerProfiles.Select(p =>
                        new SelectListItem { Text = p.Name, Value = p.Id.ToString() })
                    .ToList(),
                PrinterProfileNoClear = printerProfiles.Where(p => p.Id > 1)
                    .Select(p => new SelectListItem { Text = p.Name, Value = p.Id.ToString() })
                    .ToList(),
                PrinterProfileNoClearUnknown = printerProfiles.Where(p => p.Id > 1)
                    .Select(p => new SelectListItem { Text = p.Name, Value = p.Id.ToString() })
                    .ToList()
            });
        }

        [HttpPost]
        [AjaxOrChildActionOnly]
        [ValidateAntiForgeryToken]
        public ActionResult BulkPrinterUpdate(BulkPrinterUpdateViewModel toUpdate)
        {
            if (ModelState.IsValid)
            {
                var update = toUpdate.UpdateModel(null);
                var searchInfo = new PrinterSearchInfo
                {
                    PrinterProfileId = toUpdate.PrinterProfileFilter,
                    ConnectionType = (PAPrintConnectType)toUpdate.ConnectionTypeFilter,
                    EnhancedColorMatchingQuality = toUpdate.EnhancedColorMatchingQualityFilter,
                    ColorDevice = toUpdate.ColorDevice,
                    DuplexCapable = toUpdate.DuplexDevice
                };
                // With SelectAllPrinters set, the text filter and searchInfo pick which printers
                // change; otherwise SelectedPrinters does.
                var result = this._printerService.UpdateBulkPrinters(update, toUpdate.SelectedPrinters, toUpdate.SelectAllPrinters, toUpdate.TextFilter, searchInfo);
                if (result.IsSuccess)
                    return PartialView("_BulkPrinterUpdateComplete", result.Data);
                ModelState.AddModelError("ValidateResult", result);
            }
            return PartialView("_BulkPrinterUpdate", toUpdate);
        }

        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult BulkPrinterDelete()
        {
            return View(new BulkPrinterDeleteViewModel
            {
                TextFilter = string.Empty,
                ConnectionTypeFilter =
                    QUASATOSelectListItems.GetSelectListItemsForEnum<PAPrintConnectType>().Where(x => Convert.ToInt32(x.Value) > -1).ToList(),
                EnhancedColorMatchingQualityFilter = GetColorMatchingQualityList().SkipWhile(x => x.Value == "0").ToList()
            });
        }

        [HttpPost]
        [ActionName("BulkPrinterDelete")]
        [AjaxOrChildActionOnly]
        [ValidateAntiForgeryToken]
        public ActionResult BulkPrinterDelete(BulkPrinterDeleteViewModel toDelete)
        {
            if (ModelState.IsValid)
            {
                var searchInfo = new PrinterSearchInfo
                {
                    PrinterProfileId = toDelete.PrinterProfileFilter,
                    ConnectionType = (PAPrintConnectType)toDelete.ConnectionTypeFilter,
                    EnhancedColorMatchingQuality = toDelete.EnhancedColorMatchingQualityFilter,
                    ColorDevice = toDelete.ColorDevice,
                    DuplexCapable = toDelete.DuplexDevice
                };
                var result = this._printerService.DeleteBulkPrinters(toDelete.SelectedPrinters, toDelete.SelectAllPrinters, toDelete.TextFilter, searchInfo);
                if (result.IsSuccess)
                    return PartialView("_BulkPrinterDeleteComplete", result.Data);
                ModelState.AddModelError("ValidateResult", result);
            }
            return PartialView("_BulkPrinterDelete", toDelete);
        }
#else
        /// <summary>
        /// The form that changes several printers: the printer profiles to choose from.
        /// </summary>
        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult BulkPrinterUpdate()
        {
            return PartialView("_BulkPrinterUpdate", new BulkPrinterUpdateViewModel
            {
                SelectablePrinterProfiles = _printerProfileService.GetAll().Select(p => new SelectListItem { Text = p.Name, Value = p.PrintProfileId.ToString() }).ToList()
            });
        }

        /// <summary>
        /// Gives each printer of the list (ids separated by commas) the profile, account and model
        /// chosen (0 or empty: no change).
        /// </summary>
        [HttpPost]
        [AjaxOrChildActionOnly]
        [ValidateAntiForgeryToken]
        public ActionResult BulkPrinterUpdate(BulkPrinterUpdateViewModel toUpdate)
        {
            var result = new ValidateResult();
            foreach (var printer in PrintersOf(toUpdate.SerializedPrinterIdList))
            {
                if (toUpdate.NewPrinterProfile > 0) printer.PrintProfileId = toUpdate.NewPrinterProfile;
                if (!string.IsNullOrEmpty(toUpdate.Account)) printer.AccountNo = toUpdate.Account;
                if (!string.IsNullOrEmpty(toUpdate.Model)) printer.ManufacturerModel = toUpdate.Model;
                result.Merge(_printerService.Update(printer));
            }
            return Json(new { success = result.Success, errors = result.Errors.Select(e => e.Message) });
        }

        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult BulkPrinterDelete()
        {
            return PartialView("_BulkPrinterDelete", new BulkPrinterDeleteViewModel());
        }

        /// <summary>
        /// Deletes each printer of the list (ids separated by commas, or PrintersToDelete).
        /// </summary>
        [HttpPost]
        [ActionName("BulkPrinterDelete")]
        [AjaxOrChildActionOnly]
        [ValidateAntiForgeryToken]
        public ActionResult BulkPrinterDelete(BulkPrinterDeleteViewModel toDelete)
        {
            var ids = toDelete.PrintersToDelete ?? PrintersOf(toDelete.SerializedPrinterIdList).Select(p => p.DeviceId).ToList();
            toDelete.CountPrintersDeleted = ids.Count(id => _printerService.Delete(id).Success);
            toDelete.PrintersNotDeleted = toDelete.CountPrintersDeleted < ids.Count;
            toDelete.CompletedAction = true;
            return PartialView("_BulkPrinterDelete", toDelete);
        }

#endif
        [HttpGet]
        [AjaxOnly]
        public ActionResult MergePrinter(BulkPrinterMergeViewModel toUpdate)
        {
            toUpdate.TextFilter = string.Empty;
            // A merge needs exactly two printers; anything else gives an error and no accuracy is
            // worked out.
            if (toUpdate.SelectedPrinters == null || toUpdate.SelectedPrinters.Length != 2)
            {
                ModelState.AddModelError("NoMerge", "MergePrinter_Error1");
            }
            else
            {
                toUpdate.PercentMatch = _printerService.GetPrinterMatchAccuracy(toUpdate.SelectedPrinters[0],
                    toUpdate.SelectedPrinters[1]);
            }
            return PartialView("_MergePrinterModal", toUpdate);
        }

        [HttpPost]
        [ActionName("MergePrinter")]
        [AjaxOnly]
        [ValidateAntiForgeryToken]
        public ActionResult MergePrinterPost(BulkPrinterMergeViewModel toMerge)
        {
            // SelectedPrinters is indexed here without the count check done in the GET action, so
            // the posted model has to hold at least two ids.
            if (ModelState.IsValid)
            {
                // Without confirmation nothing is merged; the match percentage is worked out again
                // so the modal can ask the user to confirm.
                if (toMerge.ConfirmMerge)
                {
                    // The first selected printer is passed first, and only it gets the learning
                    // updates after a successful merge.
                    var result = _printerService.MergePrinters(toMerge.SelectedPrinters[0],
                        toMerge.SelectedPrinters[1]);
                    if (result.IsSuccess)
                    {
                        _printerService.LearningUpdatePrinter(toMerge.SelectedPrinters[0]);
                        _printerService.LearningUpdatePrinterProfile(toMerge.SelectedPrinters[0]);

                        return PartialView("_MergePrinterComplete");
                    }
                    ModelState.AddModelError("ValidateResult", result);
                }
                else
                {
                    toMerge.PercentMatch = _printerService.GetPrinterMatchAccuracy(toMerge.SelectedPrinters[0],
                        toMerge.SelectedPrinters[1]);
                }
            }
            return PartialView("_MergePrinterModal", toMerge);
        }
        /// <summary>
        /// This replaces the class-level rule: any one of these policies is enough to use the
        /// lookup, even without CanManagePrinters.
        /// </summary>
        [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanManageUsers | PAPolicies.CanViewReports | PAPolicies.CanManageSecureJobs | PAPolicies.CanManageJobAccounting, AnyPolicy = true)]
        [AjaxOnly]
        public ActionResult TypeaheadPrinters(string searchTerm, bool includeAllOption = false, int pageSize = 25)
        {
            var results = _printerService.List(null, new PagingInfo
            {
                Term = searchTerm,
                CurrentPage = 0,
                NumberOfRowsPerPage = pageSize
            }).Items.Select(pl =>
            {
                var item = new TypeaheadListItemViewModel
                {
                    Id = pl.Printer.Id,
                    DisplayName = $"{pl.PrinterName} - {pl.PrinterDescription}",
                    SecondaryDisplayName = $"{pl.Device.IPv4Address}:{pl.DevicePortNumber}",
                    SupplementalData = pl.Device.MakeAndModel,
                    SupplementalInfoTooltip = pl.Device.FirmwareVersion
                };
                // For WSD printers the IP:port text is replaced with the WSD alias as the
                // secondary label.
                if ((pl.Device.DeviceClassId == (int) BusinessLogic.PrintDeviceClass.Printer) && (pl.Device.SupplementalDeviceClassID == (int) PrinterDeviceType.WSD))
                    item.SecondaryDisplayName = pl.Device.WSDAlias;

                return item;
            }).ToList();

            if (includeAllOption)
            {
                // The "All printers" entry uses Id -1 and is put first, ahead of the search
                // results.
                results.Insert(0, new TypeaheadListItemViewModel
                {
                    Id = -1,
                    DisplayName = Resources.PageText.AvailableReports_AllPrinters,
                    SupplementalData = string.Empty
                });
            }
            return
                Json(
                    results,
                    JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        [AjaxOnly]
        public ActionResult UpdateInline(int id, string name, string value)
        {
            if (name == "EnhancedColorMatching")
            {
                // int.Parse throws on a non-numeric value, so a bad inline value fails the request
                // instead of returning a validation message.
                var enhancedColorMatching = int.Parse(value);
                int? currentProfile = null;
                var device = _printerService.Get(id);
                if (device != null)
                {
                    device.EnhancedColorMatchingQuality = enhancedColorMatching;
                    currentProfile = device.PrinterProfileId;
                    // Old errors from binding id/name/value are cleared so that only the
                    // validation of the changed printer decides the outcome.
                    ModelState.Clear();
                    TryValidateModel(device);
                }
                var validationResult = new ValidateResult();
                if (ModelState.IsValid)
                {
                    // Only EnhancedColorMatchingQuality is set on the update model, so the other
                    // fields sent to the service are left at their defaults.
                    var updateResult = _printerService.Update(id, new Models.Printer { EnhancedColorMatchingQuality = enhancedColorMatching });
                    if (updateResult.IsSuccess && (device != null))
                    {
                        _printerService.LearningUpdatePrinter(id);
                        // currentProfile was read from the same object before Update, so this only
                        // differs if the update changed device.PrinterProfileId on that object.
                        if (currentProfile != device.PrinterProfileId)
                            _printerService.LearningUpdatePrinterProfile(id);

                        return Json(
                            new
                            {
                                ColorMatchingQuality = enhancedColorMatching,
                                updateResult.HasWarning,
                                HasAlarm = updateResult.HasAlarm(),
                                Messages = updateResult.Messages.Where(x => x.Value != null).Select(x => x.Value)
                            },
                            JsonRequestBehavior.AllowGet);
                    }

                    validationResult = updateResult;
                }
                // Every failure, including an unknown id, comes back as 404 with the validation
                // HTML in the status text.
                return
                    HttpNotFound(
                        string.Format(@"Update errors: \r\n{0}",
                            validationResult.GetHtml()));
            }

            return HttpNotFound(@"There are no fields specified to update");
        }
        [HttpGet]
        [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanManageUsers | PAPolicies.CanViewReports | PAPolicies.CanManageSecureJobs | PAPolicies.CanManageJobAccounting, AnyPolicy = true)]
        [AjaxOnly]
        public ActionResult PrinterSelect(string search)
        {
            return PartialView("_PrinterSearch", new SelectPrinterDevicesViewModel
            {
                SearchText = search
            });
        }

#if !PRINTER_DEVICE_PROPERTIES
        /// <summary>
        /// The printers of a list of ids separated by commas.
        /// </summary>
        private List<Models.Printer> PrintersOf(string serializedIds)
        {
            return (serializedIds ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(id => _printerService.GetPrinterById(int.Parse(id))).Where(p => p != null).ToList();
        }

#endif
        private EditViewModel BuildEditViewModel(int id)
        {
            var printer = this._printerService.Get(id);

            // The form's fields carry the printer's own names; profile, connection and linked
            // printers are filled here.
            printer.PrintProfile = printer.PrintProfile ?? this._printerProfileService.Get(printer.PrintProfileId);
            var model = new EditMapper(this._printerProfileService).MapToModel(printer);
            model.PrinterProfiles = this._printerProfileService.GetAll().Where(x => x.PrintProfileId != 1).Select(p => new SelectListItem { Text = p.Name, Value = p.PrintProfileId.ToString() }).ToList();
            model.ConnectionSettings = SafeMapper.Map<Models.Printer, ConnectionSettingsViewModel>(printer);
            model.LogicalPrinters = GetLogicalPrinters(printer.DeviceId);
            return model;
        }

        /// <summary>
        /// Values 0, 10 and 20 are the stored EnhancedColorMatchingQuality levels; the bulk pages
        /// skip the first entry.
        /// </summary>
        private List<SelectListItem> GetColorMatchingQualityList()
        {
            return new List<SelectListItem>
            {
                new SelectListItem
                {
                    Text = Resources.PrintEntities.PrinterColorCapabilities_NotRated,
                    Value = "0"
                },
                new SelectListItem
                {
                    Text = Resources.PrintEntities.PrinterColorCapabilities_Low,
                    Value = "10"
                },
                new SelectListItem
                {
                    Text = Resources.PrintEntities.PrinterColorCapabilities_High,
                    Value = "20"
                }
            };
        }

        /// <summary>
        /// Returns an empty list for every deviceId, so LinkedPrinters and LogicalPrintersList
        /// always show no entries.
        /// </summary>
        private List<LogicalPrinterViewModel> GetLogicalPrinters(int deviceId)
        {
            List<LogicalPrinterViewModel> output = new List<LogicalPrinterViewModel>();

            return output;
        }
    }
}
