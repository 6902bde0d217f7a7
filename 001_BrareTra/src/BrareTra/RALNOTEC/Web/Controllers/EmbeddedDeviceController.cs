using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Web.Mvc;
using BrareTra.Web.Infrastructure;
using BrareTra.Web.Controllers;
using BrareTra.RALNOTEC.Web.Infrastructure;
using Ninject;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using AutoMapper.QueryableExtensions;
using BrareTra.RALNOTEC.Embedded;
using BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDevice;
using BrareTra.RALNOTEC.Web.ViewModels.Embedded;
using BrareTra.RALNOTEC.Web.ViewModels.Embedded.CreateOptions;
using BrareTra.RALNOTEC.Web.Enums.EmbeddedDevice;
using BrareTra.RALNOTEC.Web.Enums;
// the other version's names (PA7.Embedded, PA7.Models) are this program's
using PA7 = BrareTra.RALNOTEC;

namespace BrareTra.RALNOTEC.Web.Controllers
{
    /// <summary>
    /// Every action needs the manage-printers policy and the Suite license feature. The per-copier
    /// CanManage checks below are an extra check on top of these.
    /// </summary>
    [AuthorizeQUASATOSecurity(
        RequirePolicy = PAPolicies.CanManagePrinters,
        RequireFeature = PALicenseFeatures.Suite
    )]
    public class EmbeddedDeviceController : BaseEmbeddedController<BrareTra.RALNOTEC.Embedded.EmbeddedCopier>
    {
        private IPrinterService _printerService;
        private IGroupService _groupService;
        private IEmbeddedService _embeddedService;
        private IQueueService _queueService;

        public EmbeddedDeviceController(IEmbeddedService embeddedService)
        {
            _embeddedService = embeddedService;
        }

        #region Page methods
        // A 'quick stats' table for copiers
        // GET: /EmbeddedDevice/
        [HttpGet]
        public ActionResult Index()
        {
#if EMBEDDED_DEVICE_OTHER_VERSION
            // Get the page html
            var html = GetGridData();

            // Get the folder browser
            ViewBag.FolderBrowser = new PA7Views.Shared.FolderBrowser.FolderBrowser()
            {
                ControllerName = "EmbeddedDevice",
                ActionName = "Index",
                GroupId = 0,
                Area = "EmbeddedDevices"
            };

            return View(new PA7Views.EmbeddedDevice.Index()
            {
                GridData = html
            });
#else
            // The registered copiers as the grid's rows, under the names its columns read; a copier
            // has no brand, connection type, PA code or MAC address here.
            var rows = _embeddedService.GetEmbeddedListItems().Select(c => new
            {
                EmbeddedDeviceId = c.DeviceId,
                Brand = (object)null,
                Model = c.Name,
                SerialNumber = c.CopierKey,
                IPAddress = _embeddedService.GetEmbedded(c.DeviceId)?.Host,
                c.CopierType,
                ConnectionType = "",
                PACode = "",
                MacAddress = ""
            }).ToList();
            return View(new BrareTra.Web.Infrastructure.PA7WebGridPage { Items = rows, TotalItemCount = rows.Count });
#endif
        }

        /// <summary>
        /// The grid's create and edit link: a copier's page, or without id the register forms.
        /// </summary>
        [HttpGet]
        public ActionResult EmbeddedDeviceGrid(int? id)
        {
            if (id.HasValue)
                return RedirectToAction("Edit", new { id });
            return View();
        }

        // GET: /EmbeddedDevice/Create
        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult Create(PACopierType type = PACopierType.HPEmbedded)
        {
            // Return type stuff
            ViewBag.Types = GetTypeSelectList(type);

#if EMBEDDED_DEVICE_OTHER_VERSION
            // Get ApiServers
            var servers = new AaApiServer(CurrentUser).GetApiServers();

            // Create Options
            List<EmbeddedOptionSet> copierOptions = new List<EmbeddedOptionSet>();
            // This copier is never created. It exists only to ask which option sets the default
            // type and first server offer. Like CreateOptions, it needs at least one API server.
            var testEmbedded = new EmbeddedCopier(type);
            testEmbedded.SetApiServerId(servers.FirstOrDefault().Id);

            foreach (var o in testEmbedded.GetApiServerFilteredOptions())
            {
                // Options whose display setting is None are left out of the option-set list. Each
                // remaining option set is sent to the view as its numeric enum value plus its
                // name.
                if (o.Setting != PA7.Web.ViewModels.EmbeddedDevice.EmbeddedOptionDisplaySettings.None)
                {
                    copierOptions.Add(new PA7.Web.ViewModels.EmbeddedDevice.EmbeddedOptionSet()
                    {
                        Id = (int)o.OptionSet,
                        Name = o.OptionSet.ToString()
                    });
                }
            }
            
            ViewBag.ApiServers = servers.ToSelectList("Name", "Id", 0);
            ViewBag.OptionSetSettings = copierOptions;

            return View(new PA7Views.EmbeddedDevice.Create() { IsValid = true, GroupId = 0 });
#else
            return PartialView("Create", new CreateViewModel() { Type = type, ProfileList = GetProfileSelectList(0), EmbeddedDevice = { BrandOptionsHTML = CreateViewModel.OptionsHtml(GetTypeSelectList(type)) } });
#endif
        }

        // POST: /EmbeddedDevice/Create
        [HttpPost]
        [ValidateAntiForgeryToken]
        [AjaxOrChildActionOnly]
        public ActionResult Create(CreateViewModel model)
        {
            if (ModelState.IsValid)
            {
                // Copier to create
                var copier = model.AsCopier();

#if EMBEDDED_DEVICE_OTHER_VERSION
                // Validate
                var v = copier.Validate();
                if (v == ValidateResult.OK)
                {
                    // Create
                    copier.Create();

                    // Was there a valid Group?
                    if (model.GroupId > 1)
                    {
                        // Set the children GroupId where PrinterId = newPrinter.Id
                        var p = DataFactory.Instance().GetPrinter(copier.Id);

                        // gets around any permission issues with reassigning.
                        p.Group = DataFactory.Instance().GetGroup(model.GroupId);
                        p.Save();

                        Dictionary<string, object> parameters = new Dictionary<string, object>();
                        parameters.Add("Id", model.GroupId);
                        parameters.Add("useIdDateHeaders", true);

                        // The message goes in TempData so the group bulk-edit page the client
                        // opens next can show it once.
                        TempData["BrareTra.FolderBrowser.Message"] = new MessageHelper()
                        {
                            Message = "New eDevice created.",
                            Title = "Success",
                            Style = MessageHelper.MessageStyle.success
                        };

                        var url = Url.Action(
                            "EditBulkEdit",
                            "Groups",
                            parameters
                        );

                        // The extra fields tell the client to open the group bulk-edit page and
                        // its embedded help tip, instead of just closing the dialog.
                        return Json(new
                        {
                            OperationSucceeded = true,
                            EditId = copier.Id,
                            GroupId = model.GroupId,
                            BulkEditGroup = url,
                            HelpEditGroup = (int)ViewModels.Groups.Automator.EditAutomatorsViewModel.PopHelpTipTypes.Embedded,
                            Close = true
                        });
                    }

                    // Finish               
                    return Json(new
                    {
                        OperationSucceeded = true,
                        EditId = copier.Id,
                        Close = true
                    });
                }
                else
                {
                    // The validation enum's description text becomes a form-level error under the
                    // "Server" key.
                    ModelState.AddModelError("Server", v.GetEnumDescription());
                }
#else
                // Validate and create
                var v = _embeddedService.CreateEmbedded(copier);
                if (v.Success)
                {
                    return Json(new
                    {
                        OperationSucceeded = true,
                        EditId = copier.DeviceId,
                        Close = true
                    });
                }
                ModelState.AddModelError("Server", v.ToString());
#endif

            }

#if EMBEDDED_DEVICE_OTHER_VERSION
            // Something failed, return the form with errors
            return Json(new
            {
                OperationSucceeded = false,
                Html = RenderPartialView("Create", model)
            });
#else
            model.EmbeddedDevice.BrandOptionsHTML = CreateViewModel.OptionsHtml(GetTypeSelectList(model.Type));
            return PartialView("Create", model);
#endif
        }

#if EMBEDDED_DEVICE_OTHER_VERSION
        /// <summary>
        /// The form posts its current choices to the POST overload, which stores them in TempData
        /// and calls this action again. TempData holds the model for one read, so an ordinary GET
        /// finds nothing and falls back to an HP model.
        /// </summary>
        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult CreateOptions()
        {
            CreateViewModel model;
            model = TempData[TempDataKeys.CreateOfflineCopier] as CreateViewModel;

            if (model == null)
            {
                model = new CreateViewModel()
                {
                    Type = PACopierType.HPEmbedded
                };
            }

            // Create some list of "Edit Operation Sets" VM.
            List<EmbeddedOptionSet> copierOptions = new List<EmbeddedOptionSet>();

            var testServer = new AaApiServer(CurrentUser);
            var servers = testServer.GetApiServers();
            var testEmbedded = new EmbeddedCopier(model.Type);
            // An ApiServerId on the model wins; otherwise the first server the user can see is
            // used. This needs at least one API server, since FirstOrDefault on an empty list
            // gives null and reading Id then throws.
            testEmbedded.SetApiServerId(model.ApiServerId.HasValue ? (int)model.ApiServerId : servers.FirstOrDefault().Id);

            // The option sets shown depend on both the copier type and the API server, so changing
            // either must reload this partial.
            foreach (var o in testEmbedded.GetApiServerFilteredOptions())
            {
                if (o.Setting != PA7.Web.ViewModels.EmbeddedDevice.EmbeddedOptionDisplaySettings.None)
                {
                    copierOptions.Add(new PA7.Web.ViewModels.EmbeddedDevice.EmbeddedOptionSet()
                    {
                        Id = (int)o.OptionSet,
                        Name = o.OptionSet.ToString()
                    });
                }
            }

            ViewBag.OptionSetSettings = copierOptions;

            return PartialView("_CreateOptions", model);
        }

        [HttpPost]
        [AjaxOrChildActionOnly]
        public ActionResult CreateOptions(CreateViewModel model)
        {           
            // This has no anti-forgery check and saves nothing. It only hands the posted model to
            // the GET overload through TempData.
            TempData[TempDataKeys.CreateOfflineCopier] = model;

            return CreateOptions();
        }
#else
        /// <summary>
        /// The maker options of a new copier: the type posted last (kept for one read), else HP.
        /// </summary>
        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult CreateOptions()
        {
            var model = TempData["CreateOfflineCopier"] as CreateViewModel ?? new CreateViewModel { Type = PACopierType.HPEmbedded };
            return PartialView("_CreateOptions", model);
        }

        [HttpPost]
        [AjaxOrChildActionOnly]
        public ActionResult CreateOptions(CreateViewModel model)
        {
            TempData["CreateOfflineCopier"] = model;
            return CreateOptions();
        }
#endif

        [HttpGet]
        public ActionResult Edit(int id, PostRegistrationMessage messages = PostRegistrationMessage.None)
        {
            var copier = GetEmbedded(id);
#if EMBEDDED_DEVICE_OTHER_VERSION
            if (copier == null || !CanManage(copier.Label))
            {
                return BrareTra.RALNOTEC.Web.Infrastructure.HttpStatusCodeResult.UnhautorisedResult;
            }

            // Set up Edit VM and pop the viewbag
            var vm = new PA7Views.EmbeddedDevice.Edit();

            // A full-page (non-Ajax) request gets the folder-browser shell opened on the copier's
            // group. The edit partial is loaded later by Ajax, so the message handling below only
            // runs for Ajax calls.
            if (!Request.IsAjaxRequest())
            {
                var dataFactory = new DataFactory(CurrentUser);
                // This assumes the copier's PrinterDetail and Group are both set.
                var groupId = copier.PrinterDetail.Group.Id;
                var groups = dataFactory.GetGroups();
                var printers = dataFactory.GetPrinters();
                InitializeFolderBrowserInnerPanel(groups, printers, "EmbeddedDevice", "Edit", groupId, "EmbeddedDevices");
                return View("Parent", new PA7Views.EmbeddedDevice.Parent(vm));
            }

            ViewBag.PostEditMessage = GetPostRegistrationMessages(messages);

            // Auto redirect
            if (messages == PostRegistrationMessage.Success)
            {
                // This runs two passes, sleeping one second each, so the request is held about two
                // seconds before redirecting. Only the last text set on ViewBag remains when the
                // redirect is returned.
                for (int i = 2; i > 0; i--)
                {
                    ViewBag.PostEditMessage = "Copier " + i + " " + (i == 1 ? "ages" : "s") + " from now.";
                    System.Threading.Thread.Sleep(1000);
                }

                ViewBag.PostEditMessage = "Exiting to copier list.";
                return RedirectToAction("Index");
            }
            else if (messages == PostRegistrationMessage.Cancel) return RedirectToAction("Index");
            else if (messages == PostRegistrationMessage.NotFound) return BrareTra.RALNOTEC.Web.Infrastructure.HttpStatusCodeResult.ResourceNotFound;
            else if (messages.HasFlag(PostRegistrationMessage.Redirect)) ViewBag.PostEditRedirect = true;
            else ViewBag.PostEditRedirect = false;

            // Return
            return PartialView("_Edit", vm);
#else
            if (copier == null)
            {
                return new HttpUnauthorizedResult();
            }

            ViewBag.Profiles = GetProfileSelectList(copier.ProfileId);
            return View("Edit", copier);
#endif
        }


        List<string> GetPostRegistrationMessages(PostRegistrationMessage a)
        {
            var m = new List<string>()
            {
                "Registration is complete. This copier can be managed as a normal PA.",
                "Copier was updated successfully.",
                "Post registration close timer.",
                "An error occured getting the registration result from the copier.",
                "The request timed out. The copier did not respond in a timely manner.",
                "Incorrect username/password, or embedded module is not PIN compatible",
                "Could not connect. Check IP address, or firewall settings.",
                "This copier already belongs to another company.",
                "Error: Already Registered.",
                "Suppressing skip template message.",
                "Error: session in use.",
                "Error: Couldn't initialize registration session",
                "Quick Edit Failed"
            };

            int counter = 0;
            var rm = new List<string>();
            // Enum.GetValues returns the values in ascending numeric order, and counter indexes m
            // in step with it. The strings in m must keep that same order and count; a value with
            // no matching string throws an index error.
            foreach (PostRegistrationMessage value in Enum.GetValues(typeof(PostRegistrationMessage)))
            {
                // HasFlag checks bits, so a combined value such as one containing Redirect adds
                // one message for each flag it carries.
                if (a.HasFlag(value)) rm.Add(m[counter]);
                counter++;
            }

            return rm;
        }

        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult CustomConfiguration(int id)
        {
            var copier = GetEmbedded(id);
            if (copier == null || !CanManage(copier.Label))
            {
                return new HttpUnauthorizedResult();
            }

            return PartialView("EditTabs/CustomConfiguration", copier);
        }


        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Delete(int id)
        {
#if EMBEDDED_DEVICE_OTHER_VERSION
            PA7.Models.Printer copier = (PA7.Models.Printer)DataFactory.Instance().GetPrinter(id);
            if (copier == null || !CanManage(copier.Label))
            {
                return BrareTra.RALNOTEC.Web.Infrastructure.HttpStatusCodeResult.UnhautorisedResult;
            }

            copier.Delete();
#else
            var copier = GetEmbedded(id);
            if (copier == null)
            {
                return new HttpUnauthorizedResult();
            }

            _embeddedService.DeleteEmbedded(id);
#endif
            return Json(new
            {
                Success = "True",
                URL = ""
            });
        }

#if EMBEDDED_DEVICE_OTHER_VERSION
        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult CopierToProfile(int id)
        {
            var copier = (PA7.Models.Printer)DataFactory.Instance().GetPrinter(id);
            if (copier == null || !CanManage(copier.Label))
            {
                return BrareTra.RALNOTEC.Web.Infrastructure.HttpStatusCodeResult.UnhautorisedResult;
            }

            var copierModel = new CopyViewModel(CurrentUser);
            copierModel.Server = new EmbeddedCopier() { Id = id };
            
            return PartialView("_CopierToProfile", copierModel);
        }

        [ValidateAntiForgeryToken]
        [AjaxOrChildActionOnly]
        [HttpPost]
        public ActionResult CopierToProfile(CopyViewModel copyFrom)
        {
            // Viewmodel Validation.
            if (!ModelState.IsValid)
            {
                return Json(new
                {
                    OperationSucceeded = false,
                    Html = RenderPartialView("CopierToProfile", copyFrom)
                });
            }
            
            // Both copiers must be manageable by the current user.
            var source = DataFactory.Instance().GetPrinter(copyFrom.Id);
            var destination = DataFactory.Instance().GetPrinter(copyFrom.NewId);
            if (source == null || !CanManage(source.Label) || destination == null || !CanManage(destination.Label))
            {
                return BrareTra.RALNOTEC.Web.Infrastructure.HttpStatusCodeResult.UnhautorisedResult;
            }

            // Apply the settings.
            EmbeddedCopier copier = new EmbeddedCopier() { Id = copyFrom.Id };
            // The source copier's ApplySettings receives this delegate. The target copier is
            // written inside it from the source's mapped options, so the copy depends on what the
            // source has loaded when the delegate runs.
            EmbeddedCopier.VoidDelegate persist = new EmbeddedCopier.VoidDelegate(() => {
                var newCopy = new EmbeddedCopier() { Id = copyFrom.NewId };
                newCopy.ApplySettings(copier.Options.MapSettings());
            });
            // A false result re-renders the form with a server error instead of reporting success.
            if(!copier.ApplySettings(persist))
            {
                   ModelState.AddModelError("Server", "Settings have not been coppied, please try again later.");
                   return Json(new
                   {
                       OperationSucceeded = false,
                       Html = RenderPartialView("CopierToProfile", copyFrom)
                   });
            }

            // Report back success
            return Json(new
            {
                OperationSucceeded = true
            });
        }

#else
        /// <summary>
        /// The form that makes a new profile of a copier's settings.
        /// </summary>
        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult CopierToProfile(int id)
        {
            if (_embeddedService.GetEmbedded(id) == null)
            {
                return new HttpUnauthorizedResult();
            }
            return PartialView("_CopierToProfile", new CopyViewModel { EmbeddedId = id });
        }

        /// <summary>
        /// A new profile under the name given with the copier's settings (its profile's, or a new
        /// profile of its type), given to the copier.
        /// </summary>
        [ValidateAntiForgeryToken]
        [AjaxOrChildActionOnly]
        [HttpPost]
        public ActionResult CopierToProfile(CopyViewModel copyFrom)
        {
            var copier = _embeddedService.GetEmbedded(copyFrom.EmbeddedId);
            if (copier == null)
            {
                return new HttpUnauthorizedResult();
            }
            var current = copier.ProfileId > 0 ? _embeddedService.GetProfile(copier.ProfileId) : null;
            var copy = current != null ? EmbeddedProfile.Create(current.ToProfile()) : NewProfileFor(copier.Type);
            var result = new ValidateResult();
            if (copy == null)
            {
                result.AddError("No profile can be made for copiers of this type.");
            }
            else
            {
                copy.CopierProfileId = 0;
                copy.Name = copyFrom.Name;
                result = _embeddedService.CreateProfile(copy, copier.DeviceId);
            }

            return Json(new { OperationSucceeded = result.Success, EditId = result.Success ? copy.CopierProfileId : 0, Errors = result.Errors.Select(e => e.Message) });
        }

        /// <summary>
        /// A new profile of the settings a copier of this type takes; null when no profile is kept for its type
        /// (profiles hold Xerox settings only).
        /// </summary>
        private static EmbeddedProfile NewProfileFor(PACopierType copierType)
        {
            try
            {
                return EmbeddedProfile.Create(copierType == PACopierType.XeroxEmbedded ? PACopierType.Xerox : copierType);
            }
            catch (ArgumentException)
            {
                return null;
            }
        }
#endif

        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult EmbeddedList()
        {
#if EMBEDDED_DEVICE_OTHER_VERSION
            var factory = new AaPrinter(CurrentUser);

            factory.SetObjectMap(new EmbeddedCopierTableRowObjectMapping());
            factory.SetSortField("Name");
            factory.SetSortDirection("ASC");
            
            var searchCriteria = new PrinterServiceModel();
                
            var copierList = factory.GetEmbedded(searchCriteria);

            // An empty list gives an empty body, not an empty table, so the caller shows nothing.
            if (copierList.Count() == 0) { return new EmptyResult(); }

            var copierListAsViewModel = copierList.Select(c => new CopierListItemViewModel()
            {
                Id = c.Id,
                Name = c.Name.ToString(),
                Label = c.Label,
                ApiServer = c.ApiServerName
            });
#else
            var copierList = _embeddedService.GetEmbeddedListItems();

            // An empty list gives an empty body, not an empty table, so the caller shows nothing.
            if (copierList.Count() == 0) { return new EmptyResult(); }

            var copierListAsViewModel = copierList.Select(c => new CopierListItemViewModel()
            {
                DeviceId = c.DeviceId,
                Type = c.CopierType,
                ProfileId = c.ProfileId,
                ProfileName = c.ProfileName,
                Name = c.Name,
                SerialNumber = c.CopierKey
            });
#endif

            ViewBag.PopMessage = true;
            ViewBag.Title = "Pulling Last Month's Stats";
            ViewBag.Message = "Full info including prices and TCs will show once your card register processes the data.";

            return PartialView("_CopierListPartial", copierListAsViewModel);
        }

        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult SetReleaseQueue(int id, int serverId = 0)
        {
            var viewModel = GenerateSetQueueViewModel(id, serverId);

            // GenerateSetQueueViewModel returns null when the printer is missing or not
            // manageable, so null here means access is refused.
            if (viewModel == default(SetQueueViewModel)) return new HttpUnauthorizedResult();

            return PartialView("_EditSetQueue", viewModel);
        }

#if EMBEDDED_DEVICE_OTHER_VERSION
        [HttpPost]
        [ValidateAntiForgeryToken]
        [AjaxOnly]
        public ActionResult SetReleaseQueue(SetQueueViewModel queueModel)
        {
            var printer = DataFactory.Instance().GetPrinter(queueModel.PrinterId);
            if (!ModelState.IsValid || printer == null || !CanManage(printer.Label))
            {
                return new HttpUnauthorizedResult();
            }
            // The queue id comes from the form. Only the printer is checked against the user's
            // labels, not the queue.
            PA7.Models.Queue queue = DataFactory.Instance().GetQueue(queueModel.QueueLinkedId);
            printer.LinkQueue(queue);
            return Json(new { Success = true});
        }

#else
        /// <summary>
        /// The copier releases the held jobs of the queue chosen (0: none).
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [AjaxOnly]
        public ActionResult SetReleaseQueue(SetQueueViewModel queueModel)
        {
            var copier = _embeddedService.GetEmbedded(queueModel.ReleaseForCopierId);
            if (copier == null) return new HttpUnauthorizedResult();

            copier.ReleaseToQueueId = queueModel.QueueId > 0 ? queueModel.QueueId : (int?)null;
            var result = _embeddedService.UpdateEmbedded(copier);
            return Json(new { Success = result.Success, Errors = result.Errors.Select(e => e.Message) });
        }
#endif

        [HttpPost]
        [ValidateAntiForgeryToken]
        [AjaxOnly]
        public ActionResult UpdateInline(int id, string name, string value)
        {
#if EMBEDDED_DEVICE_OTHER_VERSION
            var printer = DataFactory.Instance().GetPrinter(id);
            if (printer == null || !CanManage(printer.Label))
            {
                return new HttpUnauthorizedResult();
            }

            // The field name and value are passed straight to UpdateDetail; which fields are
            // accepted is decided there.
            printer.UpdateDetail(name, value);
#else
            var copier = GetEmbedded(id);
            if (copier == null)
            {
                return new HttpUnauthorizedResult();
            }

            // The copier's name and serial number are edited in place; the service refuses a copier
            // without a name or with the serial number of another copier of its type.
            switch (name)
            {
                case "Name":
                    copier.Name = value;
                    break;
                case "SerialNumber":
                    copier.SerialNumber = value;
                    break;
                case "ProfileId":
                    int profileId;
                    if (int.TryParse(value, out profileId))
                        copier.ProfileId = profileId;
                    break;
            }
            var result = _embeddedService.UpdateEmbedded(copier);
            if (!result.Success)
            {
                return Json(new { Success = false, Errors = result.Errors.Select(e => e.Message) });
            }
#endif
             return Json(new { Success = "True" });
        }
        #endregion

        #region Protected Overrides
#if EMBEDDED_DEVICE_OTHER_VERSION
        protected override PA7.Embedded.EmbeddedCopier GetEmbedded(int id)
        {
            // Get a copier given an id
            return DataFactory.Instance().GetCopier(id) as PA7.Embedded.EmbeddedCopier;
        }
#else
        protected override EmbeddedCopier GetEmbedded(int id)
        {
            // Get a copier given an id
            return _embeddedService.GetEmbedded(id);
        }
#endif

        /// <summary>
        /// Here updating only validates the copier; it saves nothing.
        /// </summary>
        protected override ValidateResult UpdateEmbedded(PA7.Embedded.EmbeddedCopier toUpdate)
        {
            return toUpdate.Validate();
        }

        protected override EmbeddedViewModel MapToViewModel(PA7.Embedded.EmbeddedCopier toMap)
        {
            return new EmbeddedViewModel()
            {
                Id = toMap.LinkedId,
                Label = toMap.Label,
                Name = toMap.Name,
                OptionsHtml = new PA7.Web.Helpers.EmbeddedOptionsHtmlHelper(toMap).HtmlSet()
            };
        }
        #endregion

        #region privates
#if EMBEDDED_DEVICE_OTHER_VERSION
        private BrareTra.Web.Infrastructure.PA7WebGridPage GetGridData()
        {
            // Return a kendo grid mvc list of copiers as LanraRixGridPage
            var model = CopierHelper.GetEmbeddedModels(CurrentUser);
            // The anonymous property names are the column names the grid binds to. Renaming one
            // breaks its column.
            var data = model.Printers.Select(o => new
            {
                o.Id,
                o.Name,
                modelname = o.PrinterType,
                o.Label,
                o.Picture,
                o.Type,
                option_module_count = o.ModuleCount,
                o.IsStatic,
                o.IsMonitoringPaused,
                o.MonitoringPausedUntil,
                TimeMonitored = o.LpMonitoring,
                resetsOn = o.TcResetDay,
                regOn = o.RegisterAlertDay,
                AutoBilling = o.LpAutoBilling,
                DeactivateAfter = o.LpDeactivateAfter,
                FileStorage = o.LpFileStorage,
                Preferred = o.LpPreferred,
                RemoteLogin = o.LpRemoteLogin,
                Pincode = o.LpPincode,
                multiPoint = o.LpMultiPoint,
                ApiServerId = o.ApiServerId
            });

            return new BrareTra.Web.Infrastructure.PA7WebGridPage().Create(data);
        }
#endif

        /// <summary>
        /// ApiServerId and LinkedQueueId override the stored server and queue selection only when
        /// above zero. Zero, the default, keeps the printer's current values.
        /// </summary>
        private SetQueueViewModel GenerateSetQueueViewModel(int printerId, int ApiServerId = default(int), int LinkedQueueId = default(int))
        {
            var printer = DataFactory.Instance().GetPrinter(printerId);
            if (printer == null || !CanManage(printer.Label))
            {
                return default(SetQueueViewModel);
            }

            var linkedQueue = printer.LinkedQueue;

            AaApiServer apiService = new AaApiServer(CurrentUser);
            // The stored server is preselected first. It is replaced below when a server id is
            // passed in, for example when the user switches servers in the dialog.
            var servers = apiService.GetApiServers().ToSelectList(t => t.Name, t => t.Id, printer.Detail.ApiServerId);


            //switch selected apiServer only on get
            if (ApiServerId > 0)
            {

                servers = apiService.GetApiServers().ToSelectList(t => t.Name, t => t.Id, ApiServerId);

            }


            // Only queues that hold jobs for release (the other version's mixed public or mixed
            // secure queues) can be linked as release queues.
            var typemists = new List<int>() { (int)PAQueueType.SecureHold };


            var queues = DataFactory.Instance().GetQueues(new QueueServiceModel() { TypeCapabilities = typemists }).Select(t => new SelectListItem
            {
                Text = t.Name,
                Value = t.Id.ToString()
            })
            .ToList();

            // 0 means no queue is selected.
            int selected = linkedQueue != null ? linkedQueue.Id : default(int);

            //switch selected queue only on get.
            if (LinkedQueueId > 0)
            {
                selected = LinkedQueueId;
            }


            var viewModel = new SetQueueViewModel()
            {
                QueueLinkedId = selected,
                CurrentQueueName = linkedQueue != null ? linkedQueue.Name : "No Queue Selected",
                PrinterId = printer.Id,
                ApiServerId = ApiServerId,
                PossibleApiServers = servers,
                Queues = queues
            };
            return viewModel;
        }



        /// <summary>
        /// Each value is the enum as a long, formatted with the invariant culture, so model binding
        /// parses it back the same way in any culture. The list always contains HP, Xerox and
        /// Kyocera, with only the matching one selected.
        /// </summary>
        /// <summary>
        /// The embedded profiles a copier can use, after "no profile" (0).
        /// </summary>
        private List<SelectListItem> GetProfileSelectList(int selected)
        {
            var profiles = new List<SelectListItem>() { new SelectListItem() { Text = "(no profile)", Value = "0", Selected = selected == 0 } };
            profiles.AddRange(_embeddedService.GetProfileListItems().Select(p => new SelectListItem()
            {
                Text = p.Name,
                Value = p.CopierProfileId.ToString(CultureInfo.InvariantCulture),
                Selected = p.CopierProfileId == selected
            }));
            return profiles;
        }

        private List<SelectListItem> GetTypeSelectList(PACopierType a)
        {
            return new List<SelectListItem>()
            {
                new SelectListItem()
                {
                    Selected = (a == PACopierType.HPEmbedded),
                    Text = "HP",
                    Value = ((long)PACopierType.HPEmbedded).ToString(CultureInfo.InvariantCulture)
                },
                new SelectListItem()
                {
                    Selected = (a == PACopierType.XeroxEmbedded),
                    Text = "XEROX",
                    Value = ((long)PACopierType.XeroxEmbedded).ToString(CultureInfo.InvariantCulture)
                },
                new SelectListItem()
                {
                    Selected = (a == PACopierType.KyoceraEmbedded),
                    Text = "KYOCERA",
                    Value = ((long)PACopierType.KyoceraEmbedded).ToString(CultureInfo.InvariantCulture)
                }
            };
        }
        #endregion
    }
}
