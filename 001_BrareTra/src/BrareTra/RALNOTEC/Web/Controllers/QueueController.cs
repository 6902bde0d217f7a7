namespace BrareTra.RALNOTEC.Web.Controllers
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Data.Entity.Validation;
	using System.Linq;
	using System.Threading.Tasks;
	using System.Web.Mvc;
	using System.Web.SessionState;

	using AutoMapper.QueryableExtensions;

	using NLog;

	using BrareTra.RALNOTEC.ClientServices;
	using BrareTra.RALNOTEC.DataLayer;
	using BrareTra.RALNOTEC.GoogleIntegration;
	using BrareTra.RALNOTEC.MessageLanguage;
	using BrareTra.RALNOTEC.Models;
	using BrareTra.RALNOTEC.Web.ViewModels.BulkChange;
	using BrareTra.RALNOTEC.Web.ViewModels.Group;
	using BrareTra.RALNOTEC.Web.ViewModels.Queue;
	using BrareTra.RALNOTEC.Web.ViewModels.UI;
	using BrareTra.Web.Configuration;
	using BrareTra.Web.Infrastructure;
	using BrareTra.Web.ViewModels;
	using Queue = BrareTra.RALNOTEC.DataLayer.Queue;
	using EditViewModel = BrareTra.RALNOTEC.Web.ViewModels.Queue.EditViewModel;

	/// <summary>
	/// Every action requires the admin policy and an Analyze or Secure license unless its own
	/// attribute overrides this.
	/// </summary>
	[SessionState(SessionStateBehavior.ReadOnly), AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.BrareTraAdmin, RequireFeature = PALicenseFeatures.Analyze | PALicenseFeatures.Secure)]
	public class QueueController : Web.Infrastructure.InlineUpdateController
	{
		private readonly IGroupService groupService;
		private readonly IQueueService queueService;
		private readonly IPrinterService printerService;
		private readonly ISettingsRetrieveService settingsService;
		private readonly IGoogleAPIService googleAPIService;
		private readonly IEmbeddedService embeddedService;
		private readonly IWebApiServiceFactory webApiServiceFactory;
		private readonly IUserService userService;

		private static readonly ILogger logger;


		public QueueController(IQueueService queueService, IUserService userService, IPrinterService printerService, ISettingsRetrieveService settingsService, IGroupService groupService, IGoogleAPIService googleService, IEmbeddedService embeddedService, IWebApiServiceFactory webApiFactory)
		{
			this.queueService = queueService;
			this.printerService = printerService;
			this.settingsService = settingsService;
			this.groupService = groupService;
			this.googleAPIService = googleService;
			this.embeddedService = embeddedService;
			this.webApiServiceFactory = webApiFactory;
			this.userService = userService;
		}

		static QueueController()
		{
			logger = LogManager.GetCurrentClassLogger();
		}

		/// <summary>
		/// Render the list of servers to view queues for
		/// </summary>
		/// <returns></returns>
		[HttpGet]
		public ActionResult Index(int serverId = -1)
		{
			// A null server list is treated as empty, so it redirects to setup instead of
			// throwing.
			List<ApiServer> servers = queueService.GetForViewQueueSearchServers() ?? new List<ApiServer>();

			if (!servers.Any())
			{
				// User do not have any server registered
				return RedirectToActionPermanent("InstallationSummary", "Setup");
			}

			ViewQueueViewModel model = new ViewQueueViewModel(servers);
			model.SelectedServerId = serverId;
			model.HasValidQueue = queueService.QueuesDefined();

			return View(model);
		}

		/// <summary>
		/// Render list of queues associated with google account
		/// </summary>
		/// <returns></returns>
		[HttpGet]
		[AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanLoginToSite, RequireFeature = PALicenseFeatures.Analyze | PALicenseFeatures.Secure)]
		public ActionResult PublicGoogleQueues()
		{
			var model = new PublicGoogleViewModel(new PagingInfo(Request.QueryString["sort"], Request.QueryString["group"], Request.QueryString["filter"]));

			return View(model);
		}

		/// <summary>
		/// Load edit screen for selected queue
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		[HttpGet]
		public async Task<ActionResult> EditAsync(int id)
		{
			Queue q;
			EditViewModel viewModel;

			q = GetQueue(id);

			viewModel = await GetEditViewModelAsync(q);

			return View(viewModel);
		}

		/// <summary>
		/// Load queues edit screen.
		/// </summary>
		/// <returns>Returns queues edit screen.</returns>
		[HttpGet]
		public ActionResult BulkEdit()
		{
			var viewModel = new BulkEditViewModel();
			// There is no null guard here, unlike Index.
			viewModel.ServerNames.AddRange(queueService.GetForViewQueueSearchServers().Select(s => s.name));

			viewModel.RemotePrintServiceUsersTypes = FilterRemotePrintServicesUsersType();
			BulkEditLists(viewModel);

			return View(viewModel);
		}

		/// <summary>
		/// Perform bulk edit.
		/// </summary>
		/// <param name="viewModel">Queues view model.</param>
		/// <param name="ids">List of queues id.</param>
		/// <returns>Returns boolean result whether the operation is successful or not.</returns>
		[AjaxOrChildActionOnly, HttpPost, ValidateAntiForgeryToken]
		public async Task<ActionResult> BulkEditAsync(BulkEditViewModel viewModel, List<int> ids)
		{
			// The user-type list is rebuilt on every post because it is not posted back.
			viewModel.RemotePrintServiceUsersTypes = FilterRemotePrintServicesUsersType();
			BulkEditLists(viewModel);

			if (!ModelState.IsValid)
			{
				return PartialView("BulkEditPanel", viewModel);
			}

			ValidateResult result;
			Queue queue;

			// Queues are validated and saved one at a time. A failure stops the loop, but queues
			// saved in earlier iterations stay changed.
			foreach (var id in ids)
			{
				// The Google check runs for every id. Its message wording depends on whether the
				// Google property is being changed.
				result = await ValidateQueueAsync(id, viewModel.BulkChangeRegisterGoogle.Update);
				// Without a Google change the queue's own checks are the save's.
				if (result.Success == false && viewModel.BulkChangeRegisterGoogle.Update)
				{
					var message = viewModel.BulkChangeRegisterGoogle.Update ? "The queues' Google property" : "Google Print Service";
					message += " cannot be updated because Google Cloud Print is not yet enabled on this account.";
					ModelState.AddModelError("", message);
					message = null;
					return PartialView("BulkEditPanel", viewModel);
				}

				// A missing queue is skipped silently and adds nothing to ModelState.
				queue = queueService.GetQueueWithStatusSupportedCapabilities(id);
				if (queue != null)
				{
					result = await ValidateQueueUpdate(queue);
					if (result.Success)
					{
						new QueueBulkEditMapper(queue, viewModel).AssignFrom();

						result = queueService.SaveQueueValidate(queue);
						if (result.Success && viewModel.BulkChangeRegisterGoogle.Update)
						{
							var mobile = queueService.GetQueueAsMobile(id);
							result = viewModel.ChangeGoogleRegister == BulkChangeGoogleRegister.Register ? await googleAPIService.RegisterQueueAsync(mobile) : await googleAPIService.UnregisterQueueAsync(mobile);
						}

						// The change log compares the queue after mapping and saving with the
						// submitted bulk settings. It is written even when the save reported
						// errors.
						new SettingChangeLogger(new EditViewModel(queue), viewModel, GetCrudContext()).Save();

						if (result.ModelState.Any())
						{
							ModelState.Merge(result.ModelState, "Id");
						}
					}
					else if (result.ModelState.Any())
					{
						ModelState.Merge(result.ModelState, "Id");
						return PartialView("BulkEditPanel", viewModel);
					}
				}
			}

			// Save errors merged above keep ModelState invalid, so the success message appears
			// only when every queue saved cleanly.
			if (ModelState.IsValid)
			{
				ViewBag.BulkEditPerformed = true;
				viewModel.Message = new StatusMessageViewModel("Bulk Configure Queues", "Successfully updated the selected queues configuration.", !ModelState.IsValid ? MessageType.Warning : MessageType.Success);
			}
			return PartialView("BulkEditPanel", viewModel);
		}

		#region Spool AJAX Methods

		[HttpGet, AjaxOrChildActionOnly]
		public async Task<ActionResult> RefreshPrinterSpoolListAsync(int queueId)
		{
			var server = queueService.FindServerQueue(queueId);
			var spoolPrinters = await GenerateServerListAsync(server, serverId: queueId);

			return Json(spoolPrinters, JsonRequestBehavior.AllowGet);
		}

		#endregion

		#region AJAX Inline

		/// <summary>
		/// Queue inline update
		/// </summary>
		/// <param name="id"></param>
		/// <param name="name"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		[HttpPost]
		[ValidateAntiForgeryToken]
		[AjaxOnly]
		public async Task<ActionResult> UpdateInlineAsync(int id, string name, string value)
		{
			var q = GetQueue(id);
			var changeLogger = new SettingChangeLogger(null, null, GetCrudContext());
			// The setting is captured before the mapper changes q, so the change log can compare
			// before and after.
			var settingBeforeChange = changeLogger.LoadSetting(q);

			// The queue type comes from the queue's server and decides how the inline field is
			// mapped.
			var mapper = new QueueInlineMapper(q, name, value, (PAQueueType)q.ApiServer.QueueType);
			var result = await mapper.AssignFromAsync();

			if (result.Valid)
			{
				changeLogger.Save(settingBeforeChange);

				// The spool printer display name is returned because an inline change can switch
				// the spool printer.
				return Json(new { success = true, data = new { spoolPrinterName = GetDisplayName(result.EditViewModel.SpoolPrinter) } });
			}
			else
			{
				return Json(new
				{
					success = false,
					errors = result.ModelState
								.Where(x => x.Value.Errors.Count > 0)
								.Select(x => new { name = x.Key, err = x.Value.Errors.Select(y => y.ErrorMessage) })
				});
			}
		}

		/// <summary>
		/// Mobile Queue inline update
		/// </summary>
		/// <param name="id"></param>
		/// <param name="name"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		[HttpPost]
		[ValidateAntiForgeryToken]
		[AjaxOnly]
		public ActionResult UpdateMobileInline(int id, string name, string value)
		{
			var q = GetQueue(id);

			var changeLogger = new SettingChangeLogger(null, null, GetCrudContext());
			PageSetting setting = new PageSetting();
			// The mobile setting is captured before the update so the log records the prior
			// values.
			var mobileSetting = changeLogger.LoadMobileSetting(q);

			setting.Add(name, value);
			// q is passed by reference and may be replaced by the service.
			var result = queueService.UpdateMobileQueueFromSetting(ref q, setting);

			if (result.Success)
			{
				changeLogger.Save(mobileSetting);
			}

			return Json(new
			{
				success = result.Success,
				errors = result.Success ? null : result.ModelState
								.Where(x => x.Value.Errors.Count > 0)
								.Select(x => new { name = x.Key, err = x.Value.Errors.Select(y => y.ErrorMessage) })
			});
		}

		#endregion

		#region Alias

		/// <summary>
		/// Initializes new instance of the <see cref="AddAliasViewModel"/> class.
		/// </summary>
		/// <param name="id">Queue identifier.</param>
		/// <returns>Returns partial "AddAlias" view with an instance of the <see cref="AddAliasViewModel"/> class as its view model.</returns>
		[HttpGet, AjaxOrChildActionOnly]
		public ActionResult AddAlias(int id)
		{
			var viewModel = new AddAliasViewModel(id);

			return PartialView("AddAlias", viewModel);
		}

#if QUEUE_SPOOLER_SERVERS
		/// <summary>
		/// Create a new queue alias.
		/// </summary>
		/// <param name="viewModel">Alias view model.</param>
		/// <returns>Returns JSON representation of the newly created queue alias.</returns>
		[AjaxOnly, HttpPost, ValidateAntiForgeryToken]
		public ActionResult AddAlias(AddAliasViewModel viewModel)
		{
			var q = GetQueue(viewModel.QueueId);
			var queueMapper = new QueueEditMapper(q);
			var parent = queueMapper.RetrieveQueue(viewModel.ParentId);

			if (ModelState.IsValid)
			{
				if (parent == null)
				{
					ModelState.AddModelError("ParentId", "The printer name could not be found.");
				}
				else
				{
					// Is this alias already added?
					var aliases = parent.Aliases.Select(a => a.Alias);
					// Duplicate aliases are detected ignoring case and surrounding spaces. For
					// example, " Lab-1 " matches an existing "lab-1".
					if (aliases.Any(a => a.Name.ToLower().Trim() == viewModel.Name.Trim().ToLower()))
					{
						ModelState.AddModelError("Name", "This alias is already added.");
					}
				}
			}

			ValidateResult saveResult = null;

			if (ModelState.IsValid)
			{
				// The alias is a queue of its own that copies the parent's server, spool printer,
				// status and type. It always starts active.
				var alias = new Queue {
					ApiServerId = parent.ApiServerId,
					Name = viewModel.Name.Trim(),
					SpoolPrinterId = parent.SpoolPrinterId,
					SpoolPrinterModel = parent.SpoolPrinterModel,
					QueueStatus = parent.QueueStatus,
					IsActive = true,
					QueueType = parent.QueueType
				};

				// Only the name is validated before the alias is attached. Just the first
				// validation error is shown.
				var validateState = queueService.QueueNameValidate(alias);

				if (validateState.Success)
				{
					var queueAlias = new QueueAlias() {
						QueueId = parent.Id,
						Alias = alias };

					parent.Aliases.Add(queueAlias);

					saveResult = queueService.SaveQueueValidate(parent);

					if (saveResult.Success)
					{
						var data = new {
							aliasId = parent.Aliases.Select(a => a.Alias).FirstOrDefault(a => a.Name == alias.Name).Id,
							aliasName = alias.Name,
							queueId = parent.Id,
							parentId = parent.SpoolPrinterId
						};

						return Json(new { success = true, data = data });
					}
				}
				else
				{
					ModelState.AddModelError("Name", validateState.ModelState.Values.First().Errors.First().ErrorMessage);
				}
			}

			if (saveResult != null)
			{
				// Every save error is reported under "Name", since the alias form has only that
				// field.
				foreach (var error in saveResult.ModelState.Values.Where(v => v.Errors.Count > 0))
				{
					ModelState.AddModelError("Name", error.Errors.First().ErrorMessage);
				}
			}

			return Json(new { success = false, errors = QueueAlias_GetModelStateErrors(ModelState) });
		}

		/// <summary>
		/// Delete the alias.
		/// </summary>
		/// <param name="id">Queue alias identifier.</param>
		/// <returns>Returns boolean result whether the query succeeds or not.</returns>
		[HttpPost, AjaxOrChildActionOnly, ValidateAntiForgeryToken]
		public ActionResult DeleteAlias(int id, int printerId)
		{
			// id is used both to load the queue and to pick the alias from the printer's aliases.
			// printerId selects the parent through the mapper.
			var q = GetQueue(id);
			var queueMapper = new QueueEditMapper(q);
			var printer = queueMapper.RetrieveQueue(printerId);

			// A null alias (no alias with this id on the printer) reaches DeleteAlias and
			// alias.Name below.
			var alias = printer.Aliases.Select(l => l.Alias).FirstOrDefault(l => l.Id == id);
			var result = queueService.DeleteAlias(alias);

			if (result.Success)
			{
				SettingsChangeLogger(new string[]
				{ 
					printer.Name + Constants.CHANGELOG_HAS_BEEN_REMOVED_FROM_THE_LIST_OF_ALIASES_FOR + alias.Name
				});

				return Json(new { success = true });
			}
			else
			{
				return Json(new { success = false, errors = DeleteAlias_GetModelStateErrors(result.ModelState) });
			}
		}

		/// <summary>
		/// Request for spool printer search.
		/// </summary>
		/// <param name="search">String used as search criteria.</param>
		/// <returns></returns>
		[HttpGet, AjaxOnly]
		public ActionResult AliasPrinterSelect(string search)
		{
			IList<string> printerNames;
			SpoolPrinterSearchResult result;
			string spoolServerName;
			MilliSeconds timeout;
			var queues = new List<Queue>();
			// Only servers whose configured query timeout is 0 are searched for alias printers.
			var serverTimeouts = queueService.GetServersQueryTimeout().Where(q => q.Timeout == 0).ToList();
			var servers = queueService.GetForViewQueueSearchServers().Where(sv => serverTimeouts.Exists(t => t.ApiServerId == sv.id)).ToList();

			for (int i = 0, maxServerCount = servers.Count(); i < maxServerCount; i++)
			{
				spoolServerName = printerService.IsQueueTypeMobile(servers[i].QueueType) ? servers[i].displayName : servers[i].FQDN;
				timeout = queueService.GetQueryTimeout(servers[i].id);

				printerNames = printerService.RetrieveInstalledPrinterNames(spoolServerName, timeout.Value);

				if (printerNames != null)
				{
					// The full listing asks for every installed printer (count =
					// printerNames.Count). When Search returns null, SearchList is tried with the
					// configuration from settings.
					result = printerService.Search(servers[i], search, 0, printerNames.Count, printerNames);

					if (result != null)
					{
						// int.Parse throws if a printer id from the spool server is not numeric.
						queues.AddRange(result.Printers.Select(p => new Queue() {
							ApiServerId = servers[i].id,
							Name = p.Name,
							SpoolPrinterId = int.Parse(p.Id),
							SpoolPrinterModel = p
						}));
					}
					else
					{
						var settings = settingsService.RetrieveSetting();
						var soolarConfig = GetSoolarConfig(settings);

						result = printerService.SearchList(servers[i], search, 0, printerNames.Count, printerNames, soolarConfig);

						if (result != null)
						{
							queues.AddRange(result.Printers.Select(p => new Queue() {
								ApiServerId = servers[i].id,
								Name = p.Name,
								SpoolPrinterId = int.Parse(p.Id),
								SpoolPrinterModel = p
							}));
						}
					}
				}
			}

			// One ApiServer is taken per server id, from the first queue in each group. These
			// queues are built without ApiServer set, so the value comes from Queue's own
			// initialisation.
			var server_Printers = queues.GroupBy(q => q.ApiServerId, (s, qs) => qs.First().ApiServer);

			ViewBag.Server_Printers = server_Printers;

			ViewBag.Printers = queues.Select(p => new SelectListItem{
				Text = p.Name,
				Value = p.Id.ToString()
			});

			return PartialView("AliasPrinterList");
		}

#endif
		#endregion Alias

		/// <summary>
		/// Queue list page
		/// </summary>
		/// <returns></returns>
		[HttpGet]
		public ActionResult AddQueues(int serverId = -1)
		{
			BulkCreateViewModel model;
			ViewDataDictionary viewData = ViewData;
			List<ApiServer> servers;
			ApiServer server;
			var rpsSettings = this.settingsService.GetSettingValue<RemotePrintServiceSettings>(Settings.RemotePrintServiceSettings());
			var remotePrintSetting = settingsService.RetrieveSetting();
			var soolarConfig = GetSoolarConfig(remotePrintSetting);
			var searchViewModel = new SpoolPrinterSearchViewModel();
			var pagingInfo = new PagingInfo(Request.QueryString["sort"], Request.QueryString["group"], Request.QueryString["filter"]);
			var viewModel = new MaintainQueuesViewModel();
			var setting = settingsService.RetrieveSetting();
			
			servers = queueService.GetForViewQueueSearchServers().ToList();

			if (!servers.Any())
			{

				// User do not have any server registered
				// instruct user to do so immediately
				return RedirectToActionPermanent("InstallationSummary", "Setup");
			}

			server = queueService.FindServerById(serverId);

			// If non-existing server Id, add error message to globalmessage
			// but do not break, as we need to reload all servers,
			// so that we can show a correct state instead.
			if (serverId != -1 && server == null)
			{
				string messageTemplate = Message.GetMessage(Message.Error.QueueServerNotExist);
				var message = string.Format(messageTemplate, serverId);

				ModelState.AddModelError(Constant.MvcModelState.GLOBAL_MESSAGE, message);
			}
			else if (server != null)
			{
				searchViewModel.ApiServerId = serverId;

				viewModel.SearchViewModel = searchViewModel;
				viewModel.PagingInfo = pagingInfo;
				// Remote print service counts as configured only when it is enabled and a domain
				// name is set.
				viewModel.RemotePrintServiceConfigured = (rpsSettings.Enabled && rpsSettings.IsDomainNameConfigured);

				new TableBindingManager(viewModel).AssignTo(viewData);
			}

			model = new BulkCreateViewModel(servers, remotePrintSetting);
			model.SetViewData(ControllerContext.HttpContext);
			model.PaxCompleteKey = soolarConfig.PaxCompleteKey;
			model.ConfigureServerSelectViewModel.SelectedServerId = serverId;
			model.Searched = false;
			model.IsToRefreshPrinter = GetConfiguredViewSpoolerSetting(setting);

			return View(model);
		}

		[HttpGet]
		public ActionResult ChangeSpoolPrinter(int id)
		{
			var q = GetQueue(id);
			var viewModel = new QueueCreateViewModel();

			viewModel.Queue = q;

			return View(viewModel);
		}

		/// <summary>
		/// Validate new queue
		/// </summary>
		/// <param name="id">Existing queue ID (0 if new queue)</param>
		/// <param name="queueName">name of the queue</param>
		/// <returns></returns>
		[HttpPost, ValidateAntiForgeryToken, AjaxOrChildActionOnly]
		public async Task<ActionResult> ChangeSpoolPrinterAsync(int id, string queueName)
		{
			string errorMessage;
			var model = new QueueCreateViewModel();
			var query = BuildMatchPrinterQuery(queueName, id);
			var printer = await MatchPrinterAsync(query);
			var settings = settingsService.RetrieveSetting();

			if (printer == null)
			{
				errorMessage = Message.GetMessage(Message.Error.EntityNotFound).FormatWith(Constants.Entities.QUEUE);

				ModelState.AddModelError(Constant.MvcModelState.QUEUENAME, errorMessage);
			}
			else
			{
				var queue = printer.Printer;

				model.Queue = queue;

				// The server comes from the match query, not from the printer, so the queue is
				// re-bound to that server before validation.
				var server = queueService.FindServerById(query.ApiServerId);

				DtoMapper.Bind(server, model.Queue.ApiServer);
				queue.ApiServerId = server.id;

				var validateState = queueService.QueueValidate(queue);

				if (validateState.Success)
				{
					MessageLanguage messageLanguage = new MessageLanguage((Language)settings.Language);

					if (queue.SpoolPrinters.Count > 0)
					{
						var jsonView = Json(new {
							success = true,
							data = new {
								name = queueName,
								id = id,
								spoolPrinterId = queue.SpoolPrinter.Id,
								queueType = queue.ApiServer.QueueType,
								spoolers = queue.SpoolPrinters.Select(sp => new {
									id = sp.Id,
									name = GetDisplayName(sp),
									status = messageLanguage.GetMessageForSpool(sp.StatusString)
								}),
								aliases = queue.Aliases.Select(a => new {
									aliasId = a.AliasId,
									name = a.Alias.Name
								})
							}
						});

						return jsonView;
					}
					else
					{
						var jsonView = Json(new {
							success = true,
							warning = "No spool printer found, there's no available printer assigned to this spool printer.",
							data = new {
								name = queueName,
								id = id,
								spoolPrinterId = queue.SpoolPrinter.Id,
								queueType = queue.ApiServer.QueueType,
								aliases = id == 0 ? (object)new {} : queue.Aliases.Select(a => new {
									aliasId = a.AliasId,
									name = a.Alias.Name
								})
							}
						});

						return jsonView;
					}
				}
				else
				{
					// Instead of KeyValuePair, use MVC Display Name
					string message;

					if (validateState.ModelState.Keys.Any(x => x.Contains("MaxJobSize")))
					{
						message = validateState.ModelState.Values.First().Errors.First().ErrorMessage;
					}
					else
					{
						message = validateState.ModelState.Values.Select(q => q.Errors.First().ErrorMessage).ToList()[0];
					}

					// Spool printer errors are reported against the queue name field. All other
					// keys get the same first message.
					if (validateState.ModelState.ContainsKey("SpoolPrinter"))
					{
						ModelState.AddModelError(Constant.MvcModelState.QUEUENAME, message);
					}
					else
					{
						foreach (var keyValueState in validateState.ModelState)
						{
							ModelState.AddModelError(keyValueState.Key, message);
						}
					}
				}
			}

			// Only the keys of the errors are returned; the client highlights fields by name.
			var json = Json(new { success = false, errors = ChangeSpoolPrinter_GetModelStateErrors(ModelState) });
			return json;
		}

		[HttpGet, AjaxOrChildActionOnly]
		public ActionResult BulkCreate(int serverId, bool addAll = false)
		{
			// bool.Parse throws on any value other than "true" or "false" (case-insensitive).
			var showPrinterList = (Request.Params["SearchPrinterPerformed"] != null && bool.Parse(Request.Params["SearchPrinterPerformed"]));

			// A negative serverId returns null, which MVC renders as an empty response.
			if (serverId > -1)
			{
				var viewModel = new BulkCreateViewModel(queueService.FindServerById(serverId), addAll);
				
				viewModel.PaxCompleteKey = settingsService.GetSettingValue<string>(Settings.PaxCompleteKey());
				viewModel.Searched = showPrinterList;

				viewModel.SetViewData(ControllerContext.HttpContext);
				viewModel.CompatibilityGroupList = queueService.GetGroups().Select(g => new SelectListItem { Value = g.QueueGroupId.ToString(), Text = g.Name }).ToList();

				if (showPrinterList)
				{
					var setting = settingsService.RetrieveSetting();
					var soolarConfig = GetSoolarConfig(setting);
					
					var searchSetting = new PrinterSearchSetting() { 
						Term = Request.Params["SearchPrinterTerm"],
						PageSize = viewModel.BulkChangeViewData.PagingInfo.PageSize,
						PageNo = viewModel.BulkChangeViewData.PagingInfo.PageNo
					};

					searchSetting.SearchGroups(Request.Params["SearchPrinters"]);

					// The search setting is passed by reference and filled with the found printers
					// and the emulate-mode flag read below.
					SpoolServerSearch(viewModel.ConfigureServerSelectViewModel.SelectedServerId, ref searchSetting, soolarConfig);

					viewModel.IsEmulateModeDetected = searchSetting.IsEmulateModeDetected;
					viewModel.AvailablePrinters = searchSetting.Printers;
					viewModel.IsToRefreshPrinter = GetConfiguredViewSpoolerSetting(setting);
				}
				else
				{
					viewModel.AvailablePrinters = new List<SpoolPrinter>();
				}

				return PartialView("BulkCreate", viewModel);
			}

			return null;
		}

#if QUEUE_SPOOLER_SERVERS
		/// <summary>
		/// Create new queue dialog, enter new queue name
		/// </summary>
		/// <param name="names">Array of names</param>
		/// <param name="settings">queue settings to apply to each new queue</param>
		/// <returns></returns>
		[HttpPost, ValidateAntiForgeryToken, AjaxOrChildActionOnly]
		public async Task<ActionResult> BulkCreateAsync(List<string> names, BulkCreateViewModel settings)
		{
			// Missing names, settings or spool printer ids return an empty result rather than an
			// error.
			if (names != null && settings != null && settings.BulkSpoolPrinterIds != null)
			{
				var bulkSettings = settingsService.RetrieveSetting();
				var rpsGlobalSetting = bulkSettings.Setting<RemotePrintServiceSettings>(Settings.RemotePrintServiceSettings());
				var mobileSettings = bulkSettings.Setting<MobileSettings>(Settings.MobilePrintingSettings());
				var queueType = (PAQueueType)settings.BulkQueueType;
				ValidateResult validateState;
				var bulkCreateViewModel = new BulkCreateViewModel { BulkQueueType = settings.BulkQueueType };
				var server = queueService.FindServerById(settings.BulkApiServerId);

				// The loop is bounded by BulkSpoolPrinterIds, but names is indexed with the same
				// i. names must have at least as many entries, or names[i] throws.
				for (int i = 0; i < settings.BulkSpoolPrinterIds.Count; i++)
				{
					var queue = new Queue {
						Name = names[i],
						ApiServerId = settings.BulkApiServerId,
						IsActive = settings.BulkIsActive,
						DefaultPaperSize = (PaperSize)settings.BulkDefaultPaperSizeId,
						BadgeFooterTextSize = settings.BulkBadgeFooterTextSize,
						PopupDisplayOption = (FeatureSetting)settings.BulkPopupDisplayOption,

						CostCenter = settings.BulkCostCenter,
						CostCenterProperty = settings.BulkCostCenterProperty,
						CostCenterOption = (ActiveDirectoryPropertyMatchOption)settings.BulkCostCenterOption,
						CostCenterOverwrite = settings.BulkCostCenterOverwrite,
						
						BadgeUseAccountName = settings.BulkBadgeUseAccountName,
						BadgeUseFullName = settings.BulkBadgeUseFullName,
						BadgeUseLogin = settings.BulkBadgeUseLogin,
						BadgeUseMachineName = settings.BulkBadgeUseMachineName,
						BadgeUseCustomName = settings.BulkBadgeUseCustomName,
						BadgeCustomName = settings.BulkBadgeCustomName,
						BadgeUseCostCenter = settings.BulkBadgeUseCostCenter,
						BadgeHeaderLine1 = settings.BulkBadgeHeaderLine1,
						BadgeHeaderLine2 = settings.BulkBadgeHeaderLine2,
						BadgeHeaderTextBold = settings.BulkBadgeHeaderTextBold,
						BadgeHeaderTextSize = settings.BulkBadgeHeaderTextSize,
						BadgeFooterText = settings.BulkBadgeFooterText,
						BadgeFooterTextBold = settings.BulkBadgeFooterTextBold,
						BadgeMaxSize = settings.BulkBadgeMaxSize,

						QueueType = (int)queueType
					};

					queue.RemotePrintServiceUsers.AddRange(settings.BulkRpsUsers.Select(u => new QueueRemotePrintServiceUsers {
						RemotePrintServiceUserId = u.Id,
						RemotePrintServiceUsersType = (PaQueueRemotePrintServiceUsersType)u.RemotePrintServiceUserType,
						QueueId = queue.Id,
						ObjectId = u.ObjectId
					}));

					queue.RemotePrintServiceUserType = settings.BulkRemotePrintServiceUserType;

					queue.BadgeDefaultPaperSize = settings.BulkBadgeDefaultPaperSize;
					queue.AutoChargeDefaultPaperSize = settings.BulkAutoChargeDefaultPaperSize;
					queue.FeatureSettings = settings.BulkPopupDisplayOption;
					queue.BadgeFooterTextSize = settings.BulkBadgeFooterTextSize;
					queue.EnableCustomText = settings.BulkEnableCustomText;
					queue.TrackingImageCapture = settings.BulkTrackingImageCapture;
					queue.TrackingImageType = settings.BulkTrackingImageType;
					queue.TrackingImageQuality = settings.BulkTrackingImageQuality;
					queue.AutoChargeCopies = settings.BulkAutoChargeCopies;
					queue.AutoChargeColor = settings.BulkAutoChargeColor;
					queue.AutoChargeBlackAndWhite = settings.BulkAutoChargeBlackAndWhite;
					queue.AutoChargeThreshold = settings.BulkThreshold;
					queue.NotificationType = settings.BulkActionType;
					queue.RpsSettings.Timeout = settings.BulkTimeOut;
					queue.RpsSettings.HeartbeatInterval = settings.BulkHeartbeatInterval;
					queue.RpsSettings.MaxRetry = settings.BulkMaxRetry;
					queue.MaxJobSize = settings.BulkMaxJobSize;
					queue.MaxNumberOfJobs = settings.BulkMaxNumberOfJobs;
					queue.AutoChargeAction = settings.BulkJobSizeAction;
					queue.LowPriorityMode = (LowPriorityMode)settings.BulkLowPriorityMode;
					queue.IsShowOnBoard = settings.BulkIsShowOnBoard;
					queue.PassthroughActionType = settings.BulkPassthroughActionType;
					queue.HotspotMode = (QueueHotspotWizard)settings.BulkHotspotMode;
					queue.RpsSettings.IsRemotePrintService = settings.BulkIsRemotePrintService;

					// A new queue has RpsSettings.Id 0. When remote print service is configured
					// for it, the global defaults overwrite the bulk timeout, heartbeat and retry
					// values assigned just above.
					if (queue.RpsSettings.Id == 0 && queue.HasRemotePrintServiceConfigured)
					{
						queue.RpsSettings.IsRemotePrintService = true;
						queue.RpsSettings.Timeout = rpsGlobalSetting.DefaultTimeout;
						queue.RpsSettings.IsChargeReceiptAvailable = rpsGlobalSetting.IsChargeReceiptEnabled;
						queue.RpsSettings.HeartbeatInterval = rpsGlobalSetting.DefaultHeartbeatInterval;
						queue.RpsSettings.MaxRetry = rpsGlobalSetting.DefaultMaxRetry;
					}

					if (settings.BulkSpoolPrinterIds[i] != null)
					{
						var id = settings.BulkSpoolPrinterIds[i].GetValueOrDefault();

						// A spool printer id unknown to the database is fetched from the spool
						// server and attached as a new SpoolPrinter. A known id is linked by
						// SpoolPrinterId only, so queue.SpoolPrinter can stay null and the status
						// block below is skipped.
						if (printerService.PrinterExists(id) == false)
						{
							queue.SpoolPrinter = await printerService.FindForBulkCreateQueuesAsync(id, server);
						}
						else
						{
							queue.SpoolPrinterId = id;
						}
					}

					// Status, model binding, spool state and mobile defaults apply only when the
					// spool printer object was loaded from the server in this request.
					if(server != null && settings.BulkSpoolPrinterIds[i] != null && queue.SpoolPrinter != null)
					{
						queue.QueueStatus = queue.SpoolPrinter.Status == SpoolPrinterStatus.Online ? PAQueueStatus.Online : PAQueueStatus.Offline;
						DtoMapper.Bind(queue.SpoolPrinter, queue.SpoolPrinterModel);
						CalculateQueueSpoolState(queue);

						queue.ApiServer.QueueType = settings.BulkQueueType;
						
						queue.MobileQueues.Printable = false;
						queue.MobileQueues.OfflineRelease = mobileSettings.OfflineReleaseEnabled;
						queue.MobileQueues.OfflineDelete = mobileSettings.OfflineDeleteEnabled;
					}

					// Each queue is validated on its own before any is created. BulkQueueCreate
					// below runs only if every queue in the batch passed.
					validateState = queueService.QueueValidate(queue);

					if (validateState.Success)
					{
						bulkCreateViewModel.Queues.Add(queue);
					}
					else
					{
						// Instead of KeyValuePair, use MVC Display Name
						string message;

						// Both branches take the first error of the first model-state entry. An
						// entry with no errors would make First() throw.
						if (validateState.ModelState.Keys.Any(x => x.Contains("MaxJobSize")))
						{
							message = validateState.ModelState.Values.First().Errors.First().ErrorMessage;
						}
						else
						{
							message = validateState.ModelState.Values.Select(q => q.Errors.First().ErrorMessage).ToList()[0];
						}

						// Every Add stores the same Queue instance. After the loop, all entries
						// share the last name from validateState.Json.
						for (int j = 0, maxJsonCount = validateState.Json.Count; j < maxJsonCount; j++)
						{
							queue.Name = validateState.Json[j];
							bulkCreateViewModel.Queues.Add(queue);
						}

						// The first invalid queue ends the request, and no queue in the batch has
						// been created yet. The client receives the first error message and the
						// queues collected so far.
						var json = Json(new
						{
							success = false,
							errors = new
							{
								ModelState = new
								{
									QueueNames = new string[1] { message }
								},
								JsonResult = bulkCreateViewModel
							}
						});

						return json;
					}
				}

				// All validated queues are created together. On failure the errors are re-keyed
				// under "QueueNames" for the client.
				ValidateResult result = queueService.BulkQueueCreate(bulkCreateViewModel.Queues);

				if (result.Success)
				{
					return Json(new { success = true, data = (object)null });
				}
				else
				{
					// Instead of KeyValuePair, use MVC Display Name
					var json = Json(new
					{
						success = false,
						errors = new
						{
							ModelState = CreateQueue_GetModelStateErrors(result.ModelState),
							JsonResult = bulkCreateViewModel
						}
					});

					return json;
				}
			}

			return new EmptyResult();
		}

#endif
		[AjaxOnly, HttpPost, ValidateAntiForgeryToken]
		public async Task<ActionResult> RegisterGoogleQueueAsync(int id)
		{
			var validateResult = await ValidateQueueAsync(id, update: false, register: true);

			if (!validateResult.Success)
			{
				return Json(new { success = false, googleClientError = true, errors = validateResult.ModelState.Values.SelectMany(v => v.Errors).Select(v => v.ErrorMessage) }, JsonRequestBehavior.AllowGet);
			}

			var result = await googleAPIService.RegisterPrinterAsync(id);

			return Json(new { success = result.Success, errors = result.ErrorMessages }, JsonRequestBehavior.AllowGet);
		}

		[AjaxOnly, HttpPost, ValidateAntiForgeryToken]
		public async Task<ActionResult> DeregisterGoogleQueueAsync(int id)
		{
			var validateResult = await ValidateQueueAsync(id, true, false);

			if (!validateResult.Success)
			{
				return Json(new { success = false, googleClientError = true, errors = validateResult.ModelState.Values.SelectMany(v => v.Errors).Select(v => v.ErrorMessage) }, JsonRequestBehavior.AllowGet);
			}

			var result = await googleAPIService.DeregisterPrinterAsync(id);

			return Json(new { success = result.Success, errors = result.ErrorMessages }, JsonRequestBehavior.AllowGet);
		}

		[AjaxOnly, HttpPost, ValidateAntiForgeryToken]
		public async Task<ActionResult> UpdateGoogleQueueAsync(int id)
		{
			var validateResult = await ValidateQueueAsync(id, true);

			if (!validateResult.Success)
			{
				return Json(new { success = false, googleClientError = true, errors = validateResult.ModelState.Values.SelectMany(v => v.Errors).Select(v => v.ErrorMessage) }, JsonRequestBehavior.AllowGet);
			}

			var result = await googleAPIService.UpdatePrinterAsync(id);

			return Json(new { success = result.Success, errors = result.ErrorMessages }, JsonRequestBehavior.AllowGet);
		}

		[HttpGet, AjaxOnly]
		public async Task<ActionResult> QueueStatusAsync(int id)
		{
			var spoolerStatus = await GetSpoolPrinterStatusAsync(id);

			return Json(spoolerStatus, JsonRequestBehavior.AllowGet);
		}

		#region Table Metods

		[AjaxOrChildActionOnly]
		public async Task<ActionResult> SpoolPrinterListAsync(SpoolPrinterSearchViewModel viewModel, PagingInfo pagingInfo)
		{
			int resultCount = 0, skip = 0, take = 0;

			var spoolDtoPrinters = new List<SpoolPrinter>();
			var server = queueService.FindServerById(viewModel.ApiServerId);

			// skip and take are 0, so the search is not paged by the API. The grid's paging info
			// is applied afterwards with the reported count.
			var apiResult = await printerService.SearchAsync(server, userSettings: null, search: viewModel.Term ?? string.Empty, skip: 0, take: 0);

			if (apiResult != null)
			{
				var result = apiResult.Result;
				var printers = result.Printers;

				if (printers.Count > 0)
				{
					resultCount = result.PrinterCount;

					// A non-empty printer list with a PrinterCount of 0 is shown as no results.
					if (resultCount > 0)
					{
						skip = result.Skip;
						take = result.Take;

						spoolDtoPrinters = printers;
					}
				}
			}

			var viewModelResult = new SpoolPrinterListViewModel() {
				Data = spoolDtoPrinters,
				ApiServerId = viewModel.ApiServerId,
				QueueId = viewModel.QueueId,
				Term = viewModel.Term
			};

			var spoolGridOutput = viewModelResult.ToDataGridSource();

			pagingInfo.Calculate(resultCount);
			spoolGridOutput.OriginalCount = resultCount;
			spoolGridOutput.Page = pagingInfo.NoPage;
			spoolGridOutput.PageSize = pagingInfo.PageSize;
			spoolGridOutput.SortedOn = pagingInfo.Sort;
			spoolGridOutput.GroupedOn = pagingInfo.GroupByColumn;

			return PartialView("SpoolPrinterList", spoolGridOutput);
		}

#if !QUEUE_SPOOLER_SERVERS
		/// <summary>
		/// Makes a printer an alias of the queue: jobs printed to the printer go to the queue. A
		/// printer is the alias of one queue at most.
		/// </summary>
		[AjaxOnly, HttpPost, ValidateAntiForgeryToken]
		public ActionResult AddAlias(AddAliasViewModel viewModel)
		{
			if (ModelState.IsValid)
			{
				if (printerService.GetPrinterById(viewModel.PhysicalPrinterId) == null)
				{
					ModelState.AddModelError("PhysicalPrinterId", "The printer could not be found.");
				}
				else if (queueService.GetQueueAliases(viewModel.QueueId).Any(a => a.PhysicalPrinterId == viewModel.PhysicalPrinterId))
				{
					ModelState.AddModelError("PhysicalPrinterId", "This alias is already added.");
				}
				else if (queueService.GetQueues().Any(q => queueService.GetQueueAliases(q.QueueId).Any(a => a.PhysicalPrinterId == viewModel.PhysicalPrinterId)))
				{
					ModelState.AddModelError("PhysicalPrinterId", "The printer is an alias of another queue.");
				}
			}

			if (ModelState.IsValid)
			{
				var result = queueService.AddAliasToQueue(new DataLayer.QueueAlias { QueueId = viewModel.QueueId, PrinterId = viewModel.PhysicalPrinterId });
				if (result.Success)
				{
					return Json(new { success = true, data = new { queueId = viewModel.QueueId, printerId = viewModel.PhysicalPrinterId, printerName = printerService.GetPrinterById(viewModel.PhysicalPrinterId).Name } });
				}
				foreach (var e in result.Errors) ModelState.AddModelError("PhysicalPrinterId", e.Message);
			}

			return Json(new { success = false, errors = QueueAlias_GetModelStateErrors(ModelState) });
		}

		/// <summary>
		/// The printer is no longer an alias of the queue.
		/// </summary>
		[HttpPost, AjaxOrChildActionOnly, ValidateAntiForgeryToken]
		public ActionResult DeleteAlias(int id, int printerId)
		{
			if (!queueService.GetQueueAliases(id).Any(a => a.PhysicalPrinterId == printerId))
			{
				ModelState.AddModelError("PhysicalPrinterId", "The printer is no alias of this queue.");
				return Json(new { success = false, errors = DeleteAlias_GetModelStateErrors(ModelState) });
			}
			var result = queueService.DeleteAlias(printerId);

			return Json(new { success = result.Success, errors = result.Errors.Select(e => new { err = e.Message }) });
		}

		/// <summary>
		/// The printers that can become an alias: the printers that are no queue, by name; asked
		/// for JSON, their ids and names (the page's ServerPrinters).
		/// </summary>
		[HttpGet, AjaxOnly]
		public ActionResult AliasPrinterSelect(string search)
		{
			int total;
			var printers = printerService.FilterNonQueue(search ?? string.Empty, new PagingInfo { PageSize = 50 }, out total);

			if ((Request.Headers["Accept"] ?? "").Contains("application/json"))
			{
				return Json(printers.Select(p => new { p.PrinterId, Name = p.Name + " (" + p.Host + ")" }), JsonRequestBehavior.AllowGet);
			}
			return PartialView("AliasPrinterSelect", printers);
		}

		/// <summary>
		/// Create a queue for each printer named on the chosen print server (with AddEntireServer,
		/// for each of its printers), in the chosen group. A name the print server has no printer
		/// of is refused.
		/// </summary>
		[HttpPost, ValidateAntiForgeryToken, AjaxOrChildActionOnly]
		public async Task<ActionResult> BulkCreateAsync(List<string> names, BulkCreateViewModel settings)
		{
			var created = new List<int>();
			var printers = await SpoolPrinters(settings.QueueServerId).GetPrintersAsync();

			if (printers.Data == null)
			{
				return Json(new { success = false, errors = printers.Errors.Select(e => e.Message), data = created });
			}
			if (settings.AddEntireServer != 0)
			{
				names = printers.Data.Select(p => p.Name).ToList();
			}

			foreach (var name in names ?? new List<string>())
			{
				var printer = printers.Data.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
				var queue = new Queue { PrintSpoolName = printer == null ? name : printer.Name, QueueServerId = settings.QueueServerId, QueueType = settings.QueueType, QueueGroupId = settings.CompatibilityGroupId };
				var result = new ValidateResult();
				if (printer == null)
				{
					result.AddError(string.Format("The print server has no printer {0}.", name), "QueueNames");
				}
				else
				{
					result = queueService.CreateQueue(queue);
				}

				if (!result.Success)
				{
					return Json(new { success = false, errors = result.Errors.Select(e => e.Message), data = created });
				}
				created.Add(queue.QueueId);
			}

			return Json(new { success = true, data = created });
		}

		/// <summary>
		/// The spool printer client of a queue server: the services at its ServicesUrl.
		/// </summary>
		private ISpoolPrinterWebApiService SpoolPrinters(int serverId)
		{
			return webApiServiceFactory.CreateSpoolPrinterService(queueService.GetQueueServer(serverId).ServicesUrl);
		}

#endif
		[AjaxOrChildActionOnly]
		public async Task<ActionResult> QueueListAsync(QueueSearchViewModel viewModel, PagingInfo pagingInfo)
		{
			// Spooler statuses are queried for every visible server, not only the filtered one.
			var spoolerStatuses = await printerService.QueryMultipleSpoolerStatusesAsync(queueService.GetForViewQueueSearchServers().Select(s => s.id).ToList());

			// The total count is taken separately from the page query so paging can be calculated
			// from it.
			int resultCount;

			var queues = queueService.SearchQueues(new QueueSearchCriteria { QueueServerId = viewModel.QueueServerId, SearchFor = viewModel.SearchFor, OffLineOnly = viewModel.OffLineOnly }, pagingInfo, out resultCount, includeGroups: true);

			var viewModelResult = new
			{
				Data = queues,
				ServerId = viewModel.ServerId,
				Term = viewModel.Term,
				SpoolerStatus = spoolerStatuses
			};

			var gridOutput = QueueListViewModel.Map(viewModelResult);

			pagingInfo.Calculate(resultCount);
			gridOutput.OriginalCount = resultCount;
			gridOutput.Page = pagingInfo.NoPage;
			gridOutput.PageSize = pagingInfo.PageSize;
			gridOutput.SortedOn = pagingInfo.Sort;
			gridOutput.GroupedOn = pagingInfo.GroupByColumn;

			return PartialView("QueueList", gridOutput);
		}

		#endregion

		/// <summary>
		/// Render list of queues associated with google account
		/// </summary>
		/// <returns></returns>
		[AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanLoginToSite, RequireFeature = PALicenseFeatures.Analyze | PALicenseFeatures.Secure),
		AjaxOrChildActionOnly]
		public ActionResult PublicGoogleQueueList(PagingInfo pagingInfo)
		{
			var model = new PublicQueueListViewModel(googleAPIService.GetPublicQueues(), pagingInfo);

			return PartialView("PublicQueues", model);
		}

		/// <summary>
		/// Queue delete
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		[HttpPost, AjaxOrChildActionOnly, ValidateAntiForgeryToken]
		public async Task<ActionResult> DeleteAsync(int id)
		{
			var q = GetQueue(id);
			// q is passed by reference and may be replaced by the service. The later validation
			// uses whatever q holds afterwards.
			var result = queueService.DeleteQueue(ref q);

			if (result.Success)
			{
				// The queue is already deleted at this point. Google failures therefore still
				// return success: validation errors come back as a warning, and exceptions are
				// swallowed.
				try
				{
					var validateResult = await ValidateQueueAsync(q);

					if (!validateResult.Success)
					{
						return Json(new { success = true, errors = new string[] { Message.GetMessage(Message.Error.ValidRDSQueueNameWithGoogleRegister) } });
					}

					await UnregisterDeletedGoogleQueueAsync(q);
					await googleAPIService.DeregisterPrinterAsync(id);
				}
				catch
				{
					// exception that may be thrown when doing google deregistration should be ignored,
					// we still want to send a success message, since queue has been deleted already.
				}

				return Json(new { success = true });
			}
			else
			{
				return Json(new { success = false });
			}
		}

		/// <summary>
		/// Bulk delete.
		/// </summary>
		/// <param name="toDelete">List of queue identifiers to be deleted.</param>
		/// <returns>Returns boolean result whether the query succeeds or not.</returns>
		[HttpPost, AjaxOrChildActionOnly, ValidateAntiForgeryToken]
		public async Task<ActionResult> BulkDeleteAsync(List<int> toDelete)
		{
			ValidateResult result;

			// Deletion stops at the first failure or Google validation error. Queues deleted in
			// earlier iterations stay deleted.
			foreach (var id in toDelete)
			{
				var deleted = GetQueue(id);
				result = queueService.DeleteQueue(id);

				if (result.Success)
				{
					try
					{
						// This runs after DeleteQueue, so the queue lookup inside it happens
						// against a queue that has just been removed.
						var validateResult = await ValidateQueueAsync(id);

						if (!validateResult.Success)
						{
							return Json(new { success = false, errors = Message.GetMessage(Message.Error.ValidRDSQueueNameWithGoogleRegister) });
						}
						await UnregisterDeletedGoogleQueueAsync(deleted);
						await googleAPIService.DeregisterPrinterAsync(id);
					}
					catch
					{
						// exception that may be thrown when doing google deregistration should be ignored,
						// we still want to send a success message, since queue has been deleted already.
					}
				}
				else
				{
					return Json(new { success = false, errors = result.ModelState.Values.SelectMany(v => v.Errors).Select(v => v.ErrorMessage).ToList() });
				}
			}

			logger.Trace("Completed bulk delete.");

			return Json(new { success = true });
		}

		#region helper methods

		/// <summary>
		/// A deleted queue that was registered with Google Cloud Print is unregistered there too, as
		/// it was loaded before the delete (DeregisterPrinterAsync by id finds it no more). A failure
		/// there is ignored: the queue is deleted already.
		/// </summary>
		private async Task UnregisterDeletedGoogleQueueAsync(Queue deleted)
		{
			if (deleted == null || !deleted.GoogleAdded) return;
			try
			{
				await googleAPIService.UnregisterQueueAsync(deleted.ToMobileQueue());
			}
			catch (Exception ex)
			{
				logger.Warn(ex, "The deleted queue {0} could not be unregistered from Google Cloud Print.", deleted.QueueId);
			}
		}

		protected override ValidateResult InlineValidate(IModelValidate model, string fieldName = null)
		{
			// Inline edits are validated with full queue validation. A model that is not a Queue
			// is passed as null.
			return queueService.QueueValidate(model as Queue);
		}

		/// <summary>
		/// Retrieve queue with its status and supported capabilities.
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		private Queue GetQueue(int id)
		{
			return queueService.GetQueueWithStatusSupportedCapabilities(id);
		}

		/// <summary>
		/// The choices of the bulk edit form: the queue types, the groups, the Google registration
		/// when the Google integration is on.
		/// </summary>
		private void BulkEditLists(BulkEditViewModel viewModel)
		{
			viewModel.QueueTypeList = Enum.GetValues(typeof(PAQueueType)).Cast<PAQueueType>().Select(t => new SelectListItem { Value = ((int)t).ToString(), Text = t.ToString() }).ToList();
			viewModel.CompatibilityGroupList = queueService.GetGroups().Select(g => new SelectListItem { Value = g.QueueGroupId.ToString(), Text = g.Name }).ToList();
			viewModel.ShowGoogle = settingsService.GetGoogleSettings().IntegrationEnabled;
		}

		/// <summary>
		/// The printer to match: the spool printer's name on the server of the queue (id; 0: a new
		/// queue, of no server yet).
		/// </summary>
		private MatchPrinterQuery BuildMatchPrinterQuery(string queueName, int id)
		{
			var queue = id == 0 ? null : GetQueue(id);

			return new MatchPrinterQuery { QueueName = queueName, QueueId = id, ApiServerId = queue == null ? 0 : queue.QueueServerId };
		}

		/// <summary>
		/// The queue bound to the spool printer of that name on the query's print server, with the
		/// server's printers and the queue's aliases; null when the print server has no such printer
		/// or doesn't answer.
		/// </summary>
		private async Task<MatchPrinterResult> MatchPrinterAsync(MatchPrinterQuery query)
		{
			var server = queueService.GetQueueServer(query.ApiServerId);

			if (server == null || string.IsNullOrEmpty(server.ServicesUrl))
			{
				return null;
			}

			var spooler = webApiServiceFactory.CreateWebApiService(server, queueService.GetQueryTimeout(server.id));
			var found = await spooler.GetPrinterInfoAsync(query.QueueName);

			if (found.Data == null)
			{
				return null;
			}

			var queue = query.QueueId == 0 ? new Queue { QueueServerId = server.id } : GetQueue(query.QueueId);

			queue.PrintSpoolName = found.Data.Name;
			queue.SpoolPrinters = (await spooler.GetPrintersAsync()).Data ?? new List<SpoolPrinter>();
			queue.Aliases = query.QueueId == 0 ? new List<QueueAliasListItem>() : queueService.GetQueueAliases(query.QueueId);

			return new MatchPrinterResult { Printer = queue, SpoolInfo = found.Data, Validation = new ValidateResult() };
		}

		/// <summary>
		/// The address completion settings of the queue forms.
		/// </summary>
		private SoolarConfig GetSoolarConfig(GeneralSettings settings)
		{
			return new SoolarConfig { PaxCompleteKey = settings.PaxCompleteKey };
		}

		/// <summary>
		/// Whether the spool printers' state is read afresh before they are listed (unset: yes).
		/// </summary>
		private bool GetConfiguredViewSpoolerSetting(GeneralSettings settings)
		{
			return settings.SpoolRefreshPrinter ?? true;
		}

		/// <summary>
		/// One page of the print server's printers that the search term finds (its Printers); the
		/// search groups, when given, keep those of these names.
		/// </summary>
		private void SpoolServerSearch(int serverId, ref PrinterSearchSetting searchSetting, SoolarConfig soolarConfig)
		{
			var take = searchSetting.PageSize;
			var found = printerService.SearchAsync(queueService.GetQueueServer(serverId), null, searchSetting.Term ?? string.Empty, searchSetting.PageNo * take, take).GetAwaiter().GetResult();
			var groups = searchSetting.Groups;

			searchSetting.Printers = found == null ? new List<SpoolPrinter>() : found.Result.Printers.Where(p => groups.Count == 0 || groups.Contains(p.Name, StringComparer.OrdinalIgnoreCase)).ToList();
		}

		/// <summary>
		/// The queue's own checks before a bulk change is saved (QueueUpdateValidateAsync).
		/// </summary>
		private Task<ValidateResult> ValidateQueueUpdate(Queue queue)
		{
			return queueService.QueueUpdateValidateAsync(queue);
		}

#if QUEUE_SPOOLER_SERVERS
		/// <summary>
		/// Queue edit with view model
		/// </summary>
		/// <param name="queue"></param>
		/// <returns></returns>
		private async Task<EditViewModel> GetEditViewModelAsync(Queue queue)
		{
			var settings = settingsService.RetrieveSetting();
			PageSetting mapperSetting = settingsService.RetrieveMapperQueueSettings();
			var rpsSettings = settingsService.GetSettingValue<RemotePrintServiceSettings>(Settings.RemotePrintServiceSettings());
			var localSupportedCapabilities = GetSubscriptionQueueCapabilities();
			var soolarConfig = GetSoolarConfig(settings);
			var scriptState = new Dictionary<int,bool>();
			var printerInfo = new PrinterInfoViewModel(printerService, queue.SpoolPrinter) {
				StatusIndicator = PrinterInfoViewModel.FormatStatusText(queue.SpoolPrinter)
			};

			var viewModel = new EditViewModel();

			queue.SoolarConfig = soolarConfig;

			viewModel.Queue = queue;

			// The view model and queue are registered in the mapper settings under the page and
			// solution keys.
			mapperSetting.Add(Constants.PageName.QUEUE, viewModel);
			mapperSetting.Add(Constants.SubscriptionCapabilities.SOLUTION_RPS, queue);

			viewModel.SetViewData(ControllerContext.HttpContext);
			viewModel.IsSpoolerConfigured = GetConfiguredViewSpoolerSetting(settings);
			viewModel.IsEmulateModeEnabled = printerService.IsSpooler5x(settings);
			viewModel.IsMobilePrintSubscribed = localSupportedCapabilities.IsMobilePrintingSupported;
			viewModel.IsPrivateStampSubscribed = localSupportedCapabilities.IsPrivateStampSupported;
			viewModel.IsPublicStampSubscribed = localSupportedCapabilities.IsPublicStampSupported;
			viewModel.IsMailTriggerSubscribed = localSupportedCapabilities.IsMailTriggerSupported;
			viewModel.IsDistributionSubscribed = localSupportedCapabilities.IsDistributionSupported;
			viewModel.IsRmsSubscribed = localSupportedCapabilities.IsRMSSupported;
			viewModel.PrinterInfo = printerInfo;
			viewModel.IsSoolarPdfInjectionEnabled = settingsService.GetSettingValue < bool > (Settings.SoolarFeatureSettingBooleanKey(), new bool());

			viewModel.RemotePrintServiceUserGroups = queue.RemoteServiceUserGroups().Select(g => new GroupViewModel(g)).ToList();
			viewModel.RemotePrintServiceUsers = queue.RemolteServiceUsers().Select(u=> new UserViewModel(u)).ToList();
			viewModel.RemotePrintServiceUsersList = queue.RemotePrintServiceUsersList;

			viewModel.RemotePrintServicesEnabled = (rpsSettings.Enabled && rpsSettings.IsDomainNameConfigured);

			viewModel.RemotePrintServiceUsersTypes  = FilterRemotePrintServicesUsersType(queue);

			await EditViewQueueCanned(viewModel);

			PrintQueueScript scriptQueue = new PrintQueueScript(queue);
			IList<ScriptFile> scriptFiles = await embeddedService.RetriveQueueScriptsAsync(scriptQueue);
			viewModel.ServerPath = GetQueueScriptServerPath();
			viewModel.ServerScripts = GetQueueServerScriptPath(scriptFiles);

			// scriptState is keyed by script event. Two enabled script files with the same event
			// would make Add throw.
			foreach (var scriptFile in scriptFiles)
			{
				var fileName = scriptFile.ServerName;

				var script_ = queue.LocationScripts.FirstOrDefault(s => s.FileName == fileName);

				if (script_ != null)
				{
					scriptState.Add(script_.Event, script_.Enabled);
				}

			}

			viewModel.ScriptState = scriptState;

			viewModel.JobNameViewModel = await EditViewJobName(rpsSettings.Enabled, rpsSettings.IsDomainNameConfigured, queue);

			return viewModel;
		}

#endif
		/// <summary>
		/// Validate queue for a Google update or registration.
		/// </summary>
		/// <param name="id">Queue identifier.</param>
		/// <param name="update">Boolean value to determine if update is needed.</param>
		/// <param name="register">Boolean value to determine if register is needed.</param>
		/// <returns></returns>
		private async Task<ValidateResult> ValidateQueueAsync(int id, bool update, bool register = false)
		{
			ValidateResult result;

			var queue = queueService.GetQueueWithStatusSupportedCapabilities(id);

			if (queue != null)
			{
				result = await ValidateQueueRegisterUpdate(queue, update, register);
			}
			else
			{
				// A missing queue yields a result with an empty ModelState, and callers read its
				// Success.
				result = new ValidateResult() { ModelState = new ModelStateDictionary() };
			}

			return result;
		}

		/// <summary>
		/// Validate queue by its identifier.
		/// </summary>
		/// <param name="id">Queue identifier.</param>
		/// <returns>Returns queue validation result.</returns>
		private async Task<ValidateResult> ValidateQueueAsync(int id)
		{
			// A missing queue returns a default ValidateResult without running any checks.
			var result = new ValidateResult();

			var queue = queueService.GetQueueWithStatusSupportedCapabilities(id);

			if (queue != null)
			{
				result = await ValidateQueueAsync(queue);
			}

			return result;
		}

		/// <summary>
		/// Check queue rules.
		/// </summary>
		/// <param name="queue">Physical printer queue.</param>
		/// <returns>Returns queue validation result.</returns>
		private async Task<ValidateResult> ValidateQueueAsync(Queue queue)
		{
			ValidateResult result;

			var apiServer = queueService.FindServerById(queue.ApiServerId);

			if (apiServer.Status == ApiServerStatus.Error)
			{
				 result = new ValidateResult {
						Success = false,
						ModelState = new ModelStateDictionary()
					};

					result.ModelState.AddModelError(string.Empty, Message.GetMessage(Message.Error.SpoolServerIsOffline));

					// The precomputed failure is wrapped in a task so both branches return through
					// await.
					return await Task.Run(() => result);
			}
			else
			{
				result = await queueService.QueueUpdateValidateAsync(queue);

				return result;
			}
		}

		/// <summary>
		/// Validate queue for a Google update or registration.
		/// </summary>
		/// <param name="queue">Physical printer queue.</param>
		/// <param name="update">Boolean value to determine if update is needed.</param>
		/// <param name="register">Boolean value to determine if register is needed.</param>
		/// <returns></returns>
		private async Task<ValidateResult> ValidateQueueRegisterUpdate(Queue queue, bool update, bool register = false)
		{
			// Shared by the Google register, deregister, update and bulk-edit paths. An offline
			// spool server produces a failed result with a single global error before any Google
			// call is made.
			ValidateResult result;
			var server = queueService.FindServerById(queue.ApiServerId);

			if (server.Status == ApiServerStatus.Error)
			{
				result = new ValidateResult {
					Success = false,
					ModelState = new ModelStateDictionary()
				};

				result.ModelState.AddModelError(string.Empty, Message.GetMessage(Message.Error.SpoolServerIsOffline));
			}
			else
			{
				result = await queueService.QueueUpdateValidateAsync(queue);
			}

			// Google validation overrides the queue result when the queue check passed, or when it
			// failed without a Google connect failure and the caller asked for an update (or a
			// registration): a registration is validated as one.
			if ((result.Success == true && !register) || (!result.ModelState.ContainsKey(Constant.MvcModelState.GOOGLECONNECTFAILED) && result.Success == false && update))
			{
				result = await googleAPIService.ValidateQueueToUpdateAsync(queue);
			}
			else if (result.Success == true || (!result.ModelState.ContainsKey(Constant.MvcModelState.GOOGLECONNECTFAILED) && result.Success == false && register))
			{
				result = await googleAPIService.ValidateQueueToRegisterAsync(queue);
			}

			return result;
		}

		/// <summary>
		/// Get queue name from selected printer.
		/// </summary>
		/// <param name="spool">Selected printer from printer name list.</param>
		/// <returns></returns>
		private string GetDisplayName(SpoolPrinter spool)
		{
			return this.printerService.CreateDisplayName(spool);
		}

		private async Task<List<string>> GenerateServerListAsync(ApiServer server, string newQueueName = "", int serverId = 0)
		{
			var deviceName = server.displayName;
			var endPoint = server.FQDN;
			var names = new List<string>();

			// For mobile queue types the spoolers are read from the endpoint in the legacy mobile
			// API setting, which defaults to empty. The server FQDN then becomes the name to
			// exclude instead of the display name.
			if (printerService.IsQueueTypeMobile(server.QueueType))
			{
				endPoint = settingsService.GetSettingValue<string>(Settings.LegacyMobileAppApiServerNameKey(), "");
				deviceName = server.FQDN;
			}

			var timeout = queueService.GetQueryTimeout(server.id);
			var spoolPrinters = printerService.RetrieveInstalledSpoolers(endPoint, timeout.Value);

			// serverId is looked up here as a queue id through FindQueueById.
			// RefreshPrinterSpoolListAsync passes its queueId in this argument, so the queue's
			// current spool printer and the device name are both dropped from the list.
			if (serverId != 0)
			{
				var queue = queueService.FindQueueById(serverId);
				
				spoolPrinters.RemoveAll(p => p.Id == queue.SpoolPrinter.Id);
				// This program's print servers list their printers without ids: the queue's one is known by its name.
				spoolPrinters.RemoveAll(p => string.Equals(p.Name, queue.SpoolPrinter.Name, StringComparison.OrdinalIgnoreCase));
				// With a queue id, the device-name match ignores case. Without one, the match
				// below is an exact, case-sensitive comparison.
				spoolPrinters.RemoveAll(p => string.Equals(p.Name, deviceName, StringComparison.InvariantCultureIgnoreCase));
			}
			else
			{
				spoolPrinters.RemoveAll(p => p.Name == deviceName);
			}

			if (spoolPrinters.Count > 0)
			{
				if (printerService.IsQueueTypeMobile(server.QueueType))
				{
					SpoolPrinterSearchResult searchResult = null;
						
					// The timeout from the server configuration bounds each web API call below.
					var paJobService = webApiServiceFactory.CreateWebApiService(server, (MilliSeconds)timeout);
					var searchResultApi = await paJobService.GetInstalledSpoolersAsync(string.Empty, 200, 200);

					var info = new PrinterInfo();
					var refreshPrinter = settingsService.GetSettingValue<bool>(Settings.ConfigurationSpoolRefreshPrinter(), true);
					
					if (searchResultApi.Success)
					{
						searchResult = new SpoolPrinterSearchResult() {
							PrinterCount = searchResultApi.Result.PrinterCount,
							Printers = searchResultApi.Result.Printers
						};
					}

					if (searchResult != null)
					{
						foreach (var p in searchResult.Printers)
						{
							// Only printers present both in the API search result and in the
							// installed-spooler list (matched by exact name) are considered.
							if (spoolPrinters.Exists((printer) => printer.Name == p.Name))
							{
								if (!info.QueueExists(p.Name))
								{
									info.Name = string.Empty;
									info.IsActive = false;

									if (refreshPrinter)
									{
										var updateResult = await paJobService.UpdateAsync(p.Name);

										if(updateResult.Success)
										{
											// if we receive an response from server is a success (enabled)
											// else there was an error when updating, we handle the data NOT to show a queue
											// its state could be different of the server in real-time
											info = updateResult.Result;
										}
									}

									// info starts as a new PrinterInfo for the whole loop. A name
									// is added only if info ends up Enabled. With printer refresh
									// turned off, or a failed UpdateAsync, it depends on whatever
									// state info already holds.
									if (info.Enabled)
									{
										p.Status = info.Status.ToSpoolPrinterStatus();
										// If there is a physical printer in the local list of the spool server, the queue should be change
										// Else the printer returned as printerinfo cannot represent the queue name
										if (!string.IsNullOrEmpty(info.Name))
										{
											// The name reported by the spool server replaces the
											// listed name, so the returned list can hold names
											// that differ from those in spoolPrinters.
											p.Name = info.Name;
										}

										names.Add(p.Name);
									}
								}
							}
						}
					}
				}
				else
				{
					foreach (var p in spoolPrinters)
					{
						names.Add(p.Name);
					}
				}
			}
			else
			{
				// newQueueName defaults to "", so callers that omit it never get the association
				// error. The message chosen depends on whether the raw URL contains "Create".
				if (newQueueName.Length > 0)
				{
					// Queue name set to "" on Edit view
					ModelState.AddModelError(Constant.MvcModelState.QUEUENAME, Message.GetMessage(Request.RawUrl.Contains("Create") ? Message.Error.QueueAssociationFound : Message.Error.QueueCreatedAssociated));
				}
			}

			return names;
		}

		private async Task<SpoolPrinterStatus> GetSpoolPrinterStatusAsync(int id)
		{
			var spoolerStatusResult = await printerService.QuerySpoolerStatusAsync(id);

			return spoolerStatusResult.Result;
		}

#if !QUEUE_SPOOLER_SERVERS
		/// <summary>
		/// The edit form of this version: the queue's own fields and its group (a queue is in one
		/// group).
		/// </summary>
		private Task<EditViewModel> GetEditViewModelAsync(Queue queue)
		{
			return Task.FromResult(new EditViewModel
			{
				QueueId = queue.QueueId,
				QueueType = queue.QueueType,
				Offline = queue.Offline,
				PrinterSpoolName = queue.PrintSpoolName,
				CompatibilityGroupId = queue.QueueGroupId,
				CompatibilityGroupList = queueService.GetGroups().Select(g => new SelectListItem { Value = g.QueueGroupId.ToString(), Text = g.Name, Selected = g.QueueGroupId == queue.QueueGroupId }).ToList(),
				Aliases = queueService.GetQueueAliases(queue.QueueId).Select(a => new AliasListItemViewModel { QueueId = queue.QueueId, PhysicalPrinterId = a.PhysicalPrinterId, PhysicalPrinterName = printerService.GetPrinterById(a.PhysicalPrinterId)?.Name }).ToList(),
				RemotePrintServiceUsers = QueueRemotePrintServiceUsers(queue.QueueId)
			});
		}
#endif

		#endregion

		#region Remote Print Service
#if QUEUE_SPOOLER_SERVERS

		/// <summary>
		/// Get list of remote print service users for specific queue.
		/// </summary>
		/// <param name="queueId">Queue identifier.</param>
		/// <returns>Partial view contains list of remote print service users.</returns>
		public ActionResult RemotePrintServiceUserList(int queueId)
		{
			var q = GetQueue(queueId);

			var viewModel = new RemotePrintServiceUserListViewModel();

			viewModel.RemotePrintServiceUserGroups = q.RemoteServiceUserGroups().Select(g => new GroupViewModel(g));
			viewModel.RemotePrintServiceUsers = q.RemolteServiceUsers().Select(u => new UserViewModel(u));

			return PartialView("RemotePrintServiceUserList", viewModel);
		}

		/// <summary>
		/// Display view to add remote print service user group.
		/// </summary>
		/// <returns>Partial view "AddRemotePrintServiceUserGroup" with a view model as an instance of the <see cref="AddRemotePrintServiceUserViewModel"/> class.</returns>
		[HttpGet, AjaxOrChildActionOnly]
		public ActionResult AddRemotePrintServiceUserGroup(int id)
		{
			var viewModel = new AddRemotePrintServiceUserViewModel(id);

			viewModel.GetSearchViewModel();

			return PartialView(viewModel);
		}

		/// <summary>
		/// Display remote printer users without filtering.
		/// </summary>
		/// <param name="viewModel"></param>
		/// <returns></returns>
		[HttpPost, AjaxOnly, ValidateAntiForgeryToken]
		public ActionResult SearchUserGroup(RemotePrintServiceUserSearchViewModel viewModel)
		{
			var setting = settingsService.GetSettings(Constants.QUASATO_ADSETTINGS);
			var q = GetQueue(viewModel.QueueId);

			var groups = groupService.RetrieveActiveDirectoryGroups(new GroupSearchSetting() {
				FilterAdministrator = false,
				FilterUser = false },
				setting);

			if (groups.Any() == false)
			{
				return Json(new { success = false, total = 0, errors = new string[] { Message.GetMessage(Message.Error.NoItemFound) } });
			}

			IList<int> queueGroupAdded = q.RemoteServiceUserGroups().Select(g => g.Id).ToList();
			var viewModels = groups.Select(g => new GroupListItemMapper(g).AsViewModel(queueGroupAdded));

			// total is always 1 here, whatever number of groups is returned.
			return Json(new { success = true, total = 1, data = viewModels }, JsonRequestBehavior.AllowGet);
		}

		/// <summary>
		/// Display view to add remote print service user.
		/// </summary>
		/// <param name="id">Queue identifier.</param>
		/// <returns>Partial view contains <see cref="AddRemotePrintServiceUserViewModel"/> class as the view model.</returns>
		[HttpGet, AjaxOrChildActionOnly]
		public ActionResult AddRemotePrintServiceUser(int id)
		{
			var viewModel = new AddRemotePrintServiceUserViewModel(id);

			viewModel.GetSearchViewModel();

			return PartialView(viewModel);
		}

		/// <summary>
		/// Display remote print service users without filtering.
		/// </summary>
		/// <param name="pagingInfo">Paging information.</param>
		/// <param name="searchViewModel">Contains <see cref="RemotePrintServiceUserSearchViewModel"/> class as the view model.</param>
		/// <returns>Returns user with type as the value.</returns>
		[AjaxOrChildActionOnly, HttpGet]
		public ActionResult SearchUser(PagingInfo pagingInfo, RemotePrintServiceUserSearchViewModel searchViewModel)
		{
			var setting = settingsService.GetSettings(Constants.QUASATO_ADSETTINGS);
			var q = GetQueue(searchViewModel.QueueId);

			// The user search is unbounded (int.MaxValue). Paging is applied in memory after
			// loading.
			var users = groupService.RetrieveActiveDirectoryUsers(searchViewModel.GroupName, null, int.MaxValue, UserSourceOption.All, UserActiveSearchOption.NameAndLogin, setting);

			if (users.Any() == false)
			{
				return Json(new { success = false, total = 0, errors = new string[] { Message.GetMessage(Message.Error.NoItemFound) } });
			}

			IList<int> queueUserAdded = q.RemolteServiceUsers().Select(u => u.Id).ToList();
			var viewModels = users.Select(u => new UserViewModel(u, queueUserAdded));
			var viewModel = new UserViewModel(viewModels);

			var gridOutput = viewModel.ToDataSourceResult(pagingInfo.NoPage, pagingInfo.PageSize);

			gridOutput.OriginalCount = users.Count;
			gridOutput.Page = pagingInfo.NoPage;

			return PartialView("SearchUser", gridOutput);
		}
		/// <summary>
		/// Assign new remote print service users.
		/// </summary>
		/// <param name="viewModel">Contains <see cref="AddRemotePrintServiceUserViewModel"/> class as the view model.</param>
		/// <returns></returns>
		[AjaxOnly]
		[HttpPost,ValidateAntiForgeryToken]
		public ActionResult SaveNewRemotePrintServiceUsers(AddRemotePrintServiceUserViewModel viewModel)
		{
			// A null model, or one with no groups and no users, is rejected before the queue is
			// loaded.
			if (viewModel == null || (viewModel.Groups.Any() == false && viewModel.Users.Any() == false))
			{
				return Json(new { success = false, errors = new string[] { Message.GetMessage(Message.Error.NoItemSelected) } });
			}

			var queue = GetQueue(viewModel.QueueId);

			if (queue != null)
			{
				// Selected users and groups are checked against the queue's existing entries
				// before being added.
				viewModel.CheckQueueRemotePrintServiceUsers(queue);

				if (viewModel.Users.Any())
				{
					queue.RemotePrintServiceUsers.AddRange(viewModel.Users);
				}

				if (viewModel.Groups.Any())
				{

					// Each selected group is loaded from the directory and bound to the queue with
					// the global remote print settings.
					queue.RemotePrintServiceUsers.AddRange(viewModel.Groups.Select(g=> GetRemotePrintServiceUserGroup(g.ObjectId, viewModel.QueueId)));

				}
				var validateResult = queueService.QueueNameValidate(queue);

				if (validateResult.Success)
				{
					var saveResult = this.queueService.SaveQueueValidate(queue);

					if (saveResult.Success)
					{
						viewModel.Success = true;

						// A successful save can still carry names in Json. These are reported as a
						// failure, with the message stored under the empty key.
						if (saveResult.Json != null && saveResult.Json.Any())
						{
							string message = saveResult.ModelState[string.Empty].Errors.First().ErrorMessage;
							string jsonResult = string.Join<string>(", ", saveResult.Json);

							return Json(new { success = false, data = viewModel, jsonResult = jsonResult, errors = message });
						}

						return Json(new { success = true, data = viewModel });
					}
				}
				else
				{
					foreach (var keyValue in validateResult.ModelState)
					{
						ModelState.AddModelError(keyValue.Key, keyValue.Value.Errors.First().ErrorMessage);
					}
				}
			}

			return Json(new { success = false, errors = ModelState.Values.SelectMany(m => m.Errors).Select(m => m.ErrorMessage).ToList() });
		}

		/// <summary>
		/// Get remote print service user group based on object identifier.
		/// </summary>
		/// <param name="objectId">Group object identifier.</param>
		/// <param name="queueId">Queue identifier.</param>
		/// <returns></returns>
		private QueueRemotePrintServiceUsers GetRemotePrintServiceUserGroup(int objectId, int queueId)
		{
			RemotePrintServiceSettings rpsSettings;

			var userSettings = settingsService.GetSettings(Constants.QUASATO_ADSETTINGS);
			var global = settingsService.RetrieveSetting();

			rpsSettings = global.Setting<RemotePrintServiceSettings>(Settings.RemotePrintServiceSettings());

			// return group directly as found when saving a queue
			var group = groupService.RetrieveActiveDirectoryUsers(null, new int[] { objectId }, int.MaxValue, UserSourceOption.Groups, UserActiveSearchOption.None, userSettings);
			// The first directory entry for the object id is used. If none is found,
			// FirstOrDefault returns null and the call on it throws.
			group.FirstOrDefault().SetQueueUsers(GetQueue(queueId), rpsSettings);

			return group.FirstOrDefault();
		}
		
		[AjaxOnly,HttpPost,ValidateAntiForgeryToken]
		public async Task<ActionResult> RemoveRemotePrintServiceUsers(AddRemotePrintServiceUserViewModel viewModel)
		{
			if (viewModel == null || (viewModel.Groups.Any() == false && viewModel.Users.Any() == false))
			{
				return Json(new { success = false, errors = new string[] { Message.GetMessage(Message.Error.NoItemSelected) } });
			}
			else if (viewModel != null && (viewModel.Groups.Any() != false && viewModel.Users.Any() == false))
			{
				viewModel.GroupIds = viewModel.Groups.Select(g => g.ObjectId).ToArray();
				var groups = new List<UserViewModel>();

				var setting = settingsService.GetSettings(Constants.QUASATO_ADSETTINGS);				
				var queue = GetQueue(viewModel.QueueId);

				foreach (int objectId in viewModel.GroupIds)
				{
					List<User> retrieveAdUsers = groupService.RetrieveActiveDirectoryUsers(
						null,
						new int[] {objectId},
						int.MaxValue,
						UserSourceOption.Groups,
						UserActiveSearchOption.None, 
						setting);

					foreach(var u in retrieveAdUsers)
					{
						// SingleOrDefault throws if the queue holds more than one entry with this
						// object id.
						var type = queue.RemotePrintServiceUsers.SingleOrDefault(r => r.ObjectId == objectId);
						// Users of a group without a matching queue entry get status 0.
						groups.Add(new UserViewModel(u) { QueueRemotePrintServiceStatus = (type != null) ? (int)type.RemotePrintServiceUsersType : 0 });
					}
				}

				var groupresult = await RemoveQueueRemotePrintServiceUserWhenGroup(viewModel);

				if (groupresult.Success)
				{
					viewModel.Success = true;
					viewModel.Users = groups;
					return Json(new { success = true, data = viewModel });
				}
				else if (groupresult.Json.Any())
				{
					viewModel.Users = groupresult.Json.Select(f => new UserViewModel() { DisplayName = f }); 
					string message = groupresult.ModelState[string.Empty].Errors.First().ErrorMessage;
					return Json(new { success = false, data = viewModel, jsonResult = groupresult.Json.Select(u => u.ToString()), errors = message });
				}
				else
				{
					return Json(new { success = false, errors = ModelState.Values.SelectMany(m => m.Errors).Select(m => m.ErrorMessage).ToList() });
				}
			}

			var result = await RemoveQueueRemotePrintServiceUser(viewModel);

			if (result.Success)
			{
				viewModel.Success = true;
				return Json(new { success = true, data = viewModel });
			}
			else if(result.Json.Any())
			{
				viewModel.Users = result.Json.Select(f => new UserViewModel() { DisplayName = f });

				string message = result.ModelState[string.Empty].Errors.First().ErrorMessage;
				return Json(new { success = false, data = viewModel, jsonResult = result.Json.Select(u => u.ToString()), errors = message });
			}
			else
			{
				return Json(new { success = false,  errors = ModelState.Values.SelectMany(m => m.Errors).Select(m => m.ErrorMessage).ToList() });
			}
		}

#endif
		private void SettingsChangeLogger(IList<string> settingChanges)
		{
			var changeLogger = new SettingChangeLogger(null, null, GetCrudContext());
			changeLogger.Save(settingChanges);
		}
		#endregion

		#region Validations

		/// <summary>
		/// List of error messages based on changes made on queue alias.
		/// </summary>
		/// <param name="modelState">Collection of ModelState</param>
		/// <returns> Collection of Anonymous Queue Model</returns>
		private IEnumerable<Object> QueueAlias_GetModelStateErrors(System.Web.Mvc.ModelStateDictionary modelState)
		{
			return modelState.Values
						.Where((v) => v.Errors.Count > 0)
						.Select((v) => new {
							name = "Name",
							err = v.Errors.ToList()
						});
		}

		/// <summary>
		/// List of anonymous Queue Model associated with delete alias.
		/// </summary>
		/// <param name="modelState">Collection of ModelState</param>
		/// <returns> Collection of Anonymous Queue Model</returns>
		private IEnumerable<object> DeleteAlias_GetModelStateErrors(System.Web.Mvc.ModelStateDictionary modelState)
		{
			return modelState.Values
							.SelectMany((modelStateErrors) => modelStateErrors.Errors
							.Select((errorMessages) => new {
								err = (errorMessages.ErrorMessage)
							}));
		}

		/// <summary>
		/// List of anonymous Queue Model associated with changing spool printer.
		/// </summary>
		/// <param name="modelState">Collection of ModelState</param>
		/// <returns> Collection of Anonymous Queue Model</returns>
		private IEnumerable<object> ChangeSpoolPrinter_GetModelStateErrors(System.Web.Mvc.ModelStateDictionary modelState)
		{
			return modelState.Keys
				.Select(v => new {
					name = v
				});
		}

		/// <summary>
		/// List of errors associated with create queue.
		/// </summary>
		/// <param name="modelState">Collection of ModelState</param>
		/// <returns> Collection of Anonymous Queue Model</returns>
		private object CreateQueue_GetModelStateErrors(System.Collections.Generic.IDictionary<string, System.Web.Mvc.ModelState> modelState)
		{
			return modelState.Select((state) => new {
				name = "QueueNames",
				err = state.Value.Errors.Select((stateErrors) => (stateErrors.ErrorMessage))
			});
		}
		#endregion

		#region Remote Print Service

		/// <summary>
		/// List of remote print service user types that could be assigned to Queue.
		/// </summary>
		/// <returns>Select list of remote print service user types.</returns>
		private List<SelectListItem> FilterRemotePrintServicesUsersType()
		{
			var result = new List<SelectListItem>();
			// The enum's fields are scanned by reflection. Only AllowsCorrectPrintSettings is
			// returned, and its Description attribute must exist or First() throws.
			foreach (var member in typeof(PaQueueRemotePrintServiceUsersType).GetFields())
			{
				// Only fields typed as the enum are compared, which skips the enum's internal
				// value field.
				if (member.FieldType == typeof(PaQueueRemotePrintServiceUsersType)
					&& (PaQueueRemotePrintServiceUsersType)member.GetValue(null) == PaQueueRemotePrintServiceUsersType.AllowsCorrectPrintSettings)
				{
					result.Add(new SelectListItem { Text = member.GetCustomAttributes(false).OfType<DescriptionAttribute>().First().Description, Value = ((int)member.GetValue(null)).ToString() });
					break;
				}
			}
			return result;
		}

#if QUEUE_SPOOLER_SERVERS
		/// <summary>
		/// Refine remote print services users type that could be assigned to Queue depending on Queue seetings.
		/// </summary>
		/// <param name="queue"><see cref="Queue"/> class to be modified with Remote Printer Services Users Type</param>
		/// <returns>Select list of remote print service user types.</returns>
		private List<SelectListItem> FilterRemotePrintServicesUsersType(Queue queue)
		{
			var remotePrintServiceUsersTypes = FilterRemotePrintServicesUsersType();

			// With the popup turned off, no user type can be assigned, so the list is empty and
			// membership types are left unchanged.
			if (queue.PopupDisplayOption != FeatureSetting.Yes)
			{
				// nothing that remote print service user can do if popup is turned off
				remotePrintServiceUsersTypes = new List<SelectListItem>();
			}
			else
			{
				// Release is always allowed. Each enabled feature appends one type. For example,
				// EnableCopy plus EnableDelete gives Release, Copy and Delete, three entries.
				var membershipTypes = new int[] { (int)PaQueueRemotePrintServiceUsersType.AllowsRelease };

				if (queue.EnableCopy)
				{
					remotePrintServiceUsersTypes.Add(new SelectListItem { Text = Message.Description.PaQueueRemotePrintServiceUserType.Copy, Selected = false, Value = ((int)PaQueueRemotePrintServiceUsersType.AllowsCopy).ToString() });
					
					Array.Resize(ref membershipTypes, membershipTypes.Length + 1);
					membershipTypes[membershipTypes.Length - 1] = (int)PaQueueRemotePrintServiceUsersType.AllowsCopy;
 				} 

				if (queue.EnableDelete)
				{
					remotePrintServiceUsersTypes.Add(new SelectListItem { Text = Message.Description.PaQueueRemotePrintServiceUserType.Delete, Selected = false, Value = ((int)PaQueueRemotePrintServiceUsersType.AllowsDelete).ToString() });

					Array.Resize(ref membershipTypes, membershipTypes.Length + 1);
					membershipTypes[membershipTypes.Length - 1] = (int)PaQueueRemotePrintServiceUsersType.AllowsDelete;
				} 

				if (queue.EnableCorrectPrintSettings)
				{
					remotePrintServiceUsersTypes.Add(new SelectListItem { Text = Message.Description.PaQueueRemotePrintServiceUserType.CorrectPrintSettings, Selected = false, Value = ((int)PaQueueRemotePrintServiceUsersType.AllowsCorrectPrintSettings).ToString() });

					Array.Resize(ref membershipTypes, membershipTypes.Length + 1);
					membershipTypes[membershipTypes.Length - 1] = (int)PaQueueRemotePrintServiceUsersType.AllowsCorrectPrintSettings;
				} 

				if (queue.EnablePullPrint)
				{
					remotePrintServiceUsersTypes.Add(new SelectListItem { Text = Message.Description.PaQueueRemotePrintServiceUserType.RemotePrintding, Selected = false, Value = ((int)PaQueueRemotePrintServiceUsersType.AllowsRemotePrinting).ToString() });

					Array.Resize(ref membershipTypes, membershipTypes.Length + 1);
					membershipTypes[membershipTypes.Length - 1] = (int)PaQueueRemotePrintServiceUsersType.AllowsRemotePrinting;
				} 

				if (queue.EnableDelayedPrint)
				{
					remotePrintServiceUsersTypes.Add(new SelectListItem { Text = Message.Description.PaQueueRemotePrintServiceUserType.DelayRelease, Selected = false, Value = ((int)PaQueueRemotePrintServiceUsersType.AllowsDelayedRelease).ToString() });

					Array.Resize(ref membershipTypes, membershipTypes.Length + 1);
					membershipTypes[membershipTypes.Length - 1] = (int)PaQueueRemotePrintServiceUsersType.AllowsDelayedRelease;
				} 

				// Every group and user on the queue receives the same array instance.
				queue.RemoteServiceUserGroups().ForEach(g => g.MembershipTypes = membershipTypes);
				queue.RemolteServiceUsers().ForEach(u => u.MembershipTypes = membershipTypes);
			}

			return remotePrintServiceUsersTypes;
		}

#else
		/// <summary>
		/// The remote print service accounts that may print to the queue.
		/// </summary>
		public ActionResult RemotePrintServiceUserList(int queueId)
		{
			return PartialView("RemotePrintServiceUserList", QueueRemotePrintServiceUsers(queueId));
		}

		private List<RemotePrintServiceUserViewModel> QueueRemotePrintServiceUsers(int queueId)
		{
			var accounts = queueService.SearchRemotePrintServiceUsers("").ToDictionary(a => a.RemotePrintServiceUserId);
			return queueService.GetAllRemotePrintServiceUsers(queueId).Where(u => accounts.ContainsKey(u.RemotePrintServiceUserId))
				.Select(u => RemotePrintServiceUserOf(accounts[u.RemotePrintServiceUserId], queueId, u.Type, true)).ToList();
		}

		/// <summary>
		/// The form that adds remote print service groups to the queue: the accounts to choose, those
		/// the queue has already disabled.
		/// </summary>
		[HttpGet, AjaxOrChildActionOnly]
		public ActionResult AddRemotePrintServiceUserGroup(int id)
		{
			var present = queueService.GetAllRemotePrintServiceUsers(id).Select(u => u.RemotePrintServiceUserId).ToList();
			return PartialView(new TreeListViewModel
			{
				CurrentAppCategory = "RemotePrintServiceGroup", AppType = "Queue", AppName = id.ToString(), AppItemDivId = "rpsGroups" + id,
				AppItems = queueService.SearchRemotePrintServiceUsers("").Select(u => new SelectListItem { Value = u.RemotePrintServiceUserId.ToString(), Text = u.Name, Disabled = present.Contains(u.RemotePrintServiceUserId) }).ToList()
			});
		}

		/// <summary>
		/// The remote print service accounts whose name holds the search text, as groups to add.
		/// </summary>
		[HttpPost, AjaxOnly, ValidateAntiForgeryToken]
		public ActionResult SearchUserGroup(RemotePrintServiceUserSearchViewModel viewModel)
		{
			var found = RemotePrintServiceUsersOf(viewModel, PaQueueRemotePrintServiceUsersType.Group);
			if (!found.Any())
			{
				return Json(new { success = false, total = 0, errors = new string[] { "No item was found." } });
			}
			return Json(new { success = true, total = found.Count, data = found }, JsonRequestBehavior.AllowGet);
		}

		/// <summary>
		/// The form that adds remote print service users to the queue.
		/// </summary>
		[HttpGet, AjaxOrChildActionOnly]
		public ActionResult AddRemotePrintServiceUser(int id)
		{
			var services = queueService.SearchRemotePrintServiceUsers("").Where(u => u.RemotePrintServiceType != null).Select(u => u.RemotePrintServiceType).GroupBy(t => t.RemotePrintServiceTypeId).Select(g => g.First());
			return PartialView(new RemotePrintServiceUserWebGridModel
			{
				QueueId = id,
				UserType = PaQueueRemotePrintServiceUsersType.User,
				RemotePrintservices = new SelectList(services, "RemotePrintServiceTypeId", "Name"),
				PaQueueRemotePrintServiceUsersTypes = new SelectList(Enum.GetValues(typeof(PaQueueRemotePrintServiceUsersType)).Cast<PaQueueRemotePrintServiceUsersType>().Where(t => t != PaQueueRemotePrintServiceUsersType.AllowsCorrectPrintSettings))
			});
		}

		/// <summary>
		/// One page of the remote print service accounts whose name holds the search text; those
		/// the queue has already are marked active.
		/// </summary>
		[AjaxOrChildActionOnly, HttpGet]
		public ActionResult SearchUser(PagingInfo pagingInfo, RemotePrintServiceUserSearchViewModel searchViewModel)
		{
			int pageCount;
			var found = RemotePrintServiceUsersOf(searchViewModel, searchViewModel.UserType);
			if (pagingInfo.PageSize == 0) pagingInfo.PageSize = 20;

			return PartialView("UserList", new RemotePrintServiceUserWebGridModel { QueueId = searchViewModel.QueueId, UserType = searchViewModel.UserType, Info = pagingInfo, TotalItemCount = found.Count, Items = pagingInfo.PageFromList(found, out pageCount).ToList() });
		}

		/// <summary>
		/// The accounts (ids separated by commas) may print to the queue, as users or groups; an
		/// account the queue has already is left.
		/// </summary>
		[AjaxOnly]
		[HttpPost, ValidateAntiForgeryToken]
		public ActionResult SaveNewRemotePrintServiceUsers(AddRemotePrintServiceUserViewModel viewModel)
		{
			var ids = IdsOf(viewModel);
			if (!ids.Any())
			{
				return Json(new { success = false, errors = new string[] { "No item was selected." } });
			}
			var present = queueService.GetAllRemotePrintServiceUsers(viewModel.QueueId).Select(u => u.RemotePrintServiceUserId).ToList();
			var result = queueService.AddQueueRemotePrintServiceUser(ids.Except(present).Select(id => new DataLayer.QueueRemotePrintServiceUsers { QueueId = viewModel.QueueId, RemotePrintServiceUserId = id, Type = viewModel.Type, Date = DateTime.UtcNow }).ToList(), User.Identity.Name);

			return Json(new { success = result.Success, data = viewModel, errors = result.Errors.Select(e => e.Message) });
		}

		/// <summary>
		/// The accounts (ids separated by commas) may no longer print to the queue.
		/// </summary>
		[AjaxOnly, HttpPost, ValidateAntiForgeryToken]
		public Task<ActionResult> RemoveRemotePrintServiceUsers(AddRemotePrintServiceUserViewModel viewModel)
		{
			var ids = IdsOf(viewModel);
			if (!ids.Any())
			{
				return Task.FromResult<ActionResult>(Json(new { success = false, errors = new string[] { "No item was selected." } }));
			}
			var result = queueService.RemoveQueueRemotePrintServiceUser(queueService.GetAllRemotePrintServiceUsers(viewModel.QueueId).Where(u => ids.Contains(u.RemotePrintServiceUserId)).ToList());

			return Task.FromResult<ActionResult>(Json(new { success = result.Success, data = viewModel, errors = result.Errors.Select(e => e.Message) }));
		}

		private List<RemotePrintServiceUserViewModel> RemotePrintServiceUsersOf(RemotePrintServiceUserSearchViewModel search, PaQueueRemotePrintServiceUsersType type)
		{
			var present = queueService.GetAllRemotePrintServiceUsers(search.QueueId).Select(u => u.RemotePrintServiceUserId).ToList();
			return queueService.SearchRemotePrintServiceUsers(search.SearchText).Select(u => RemotePrintServiceUserOf(u, search.QueueId, type, present.Contains(u.RemotePrintServiceUserId))).ToList();
		}

		/// <summary>The account as a row: its service, name, and the program's user it stands for.</summary>
		private RemotePrintServiceUserViewModel RemotePrintServiceUserOf(DataLayer.RemotePrintServiceUser account, int queueId, PaQueueRemotePrintServiceUsersType type, bool isActive)
		{
			var user = userService.GetById(account.UserId, false);
			return new RemotePrintServiceUserViewModel
			{
				QueueId = queueId,
				ObjectId = account.RemotePrintServiceUserId,
				ObjectDisplayName = account.Name,
				DisplayName = account.RemotePrintServiceType == null ? account.Name : account.Name + " (" + account.RemotePrintServiceType.Name + ")",
				Type = type,
				IsActive = isActive,
				RemotePrintServiceId = account.RemotePrintServiceTypeId,
				AccountName = account.Name,
				UserId = account.UserId,
				UserName = user == null ? null : user.UserName,
				AccountDomain = user == null ? null : user.Domain
			};
		}

		/// <summary>
		/// The posted accounts: ids separated by commas, or the accounts of the name (of the service
		/// and the user's domain where given).
		/// </summary>
		private List<int> IdsOf(AddRemotePrintServiceUserViewModel viewModel)
		{
			if (viewModel != null && string.IsNullOrEmpty(viewModel.ObjectIds) && !string.IsNullOrEmpty(viewModel.AccountName))
			{
				return queueService.SearchRemotePrintServiceUsers(viewModel.AccountName)
					.Where(u => string.Equals(u.Name, viewModel.AccountName, StringComparison.OrdinalIgnoreCase) && (viewModel.RemotePrintServiceId == 0 || u.RemotePrintServiceTypeId == viewModel.RemotePrintServiceId))
					.Select(u => RemotePrintServiceUserOf(u, viewModel.QueueId, viewModel.Type, false))
					.Where(u => string.IsNullOrEmpty(viewModel.AccountDomain) || string.Equals(u.AccountDomain, viewModel.AccountDomain, StringComparison.OrdinalIgnoreCase))
					.Select(u => u.ObjectId).ToList();
			}
			return viewModel == null ? new List<int>() : (viewModel.ObjectIds ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList();
		}

#endif
		#endregion
    }
}
