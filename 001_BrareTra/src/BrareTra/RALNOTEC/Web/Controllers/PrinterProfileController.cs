using AutoMapper;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.ViewModels.Common;
using BrareTra.RALNOTEC.Web.ViewModels.PrinterProfile;
using BrareTra.Web.Infrastructure;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web.Mvc;
using Newtonsoft.Json;
using NLog;

namespace BrareTra.RALNOTEC.Web.Controllers
{
    // This controller deals with profiles

    [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanManagePrinters)]
    public class PrinterProfileController : BasicRulesController
    {
        private readonly IPrintProfileService _printProfileService;
        private readonly IPaperSizeService _paperSizeService;
        private static readonly Logger Log = LogManager.GetLogger(nameof(PrinterProfileController));

        public PrinterProfileController(IPrintProfileService printProfileService, IPaperSizeService paperSizeService)
        {
            _printProfileService = printProfileService;
            _paperSizeService = paperSizeService;
        }

        // GET: PrinterProfile
        [HttpGet]
        public ActionResult Index()
        {
            ViewBag.EitherError = null;
            return View("List");
        }

        #region List Views
        // Partial View that lists the profiles
        [AjaxOrChildActionOnly]
        public ActionResult PrinterProfileList(PagingInfo pagingInfo)
        {
#if PRINTER_PROFILE_OTHER_VERSION
            ViewBag.CanManage = AssignedPolicies.Contains(PAPolicies.CanManagePrinters);
            ViewBag.Bookmark = EncodeBookmark(PAPolicies.CanManagePrinters, Request.RawUrl);
            List<ProfileListItemViewModel> rd = GetProfileList();
            var items = GetSortedList(pagingInfo, rd);

            pagingInfo.TotalItems = rd.Count;
            ProfileListViewModel vm = new ProfileListViewModel
            {
                PagingInfo = pagingInfo,
                ProfileList = items
            };
            return PartialView("_PrinterProfileList", vm);
#else
            var rd = _printProfileService.GetAll(true).Select(p => new ProfileListItemViewModel
            {
                PrintProfileId = p.PrintProfileId,
                ProfileName = p.Name,
                TrackOption = p.TrackOption,
                BWCost = p.BasicRules?.PriceProfile?.BWUnitCost ?? 0,
                ColorCost = p.BasicRules?.PriceProfile?.ColorUnitCost ?? 0
            }).ToList();
            // a page of ten profiles by name A to Z, unless the list's links ask for another
            if (pagingInfo.ItemsPerPage <= 0)
                pagingInfo.ItemsPerPage = PagingInfoJson.DEFAULT_PAGE_SIZE;
            pagingInfo.SortedBy = pagingInfo.SortedBy ?? ((int)ProfileListSort.Nameasc).ToString();
            pagingInfo.TotalItems = rd.Count;
            ViewBag.PagingInfo = pagingInfo;
            return PartialView("_PrinterProfileList", GetSortedList(pagingInfo, rd).ToList());
#endif
        }

#if PRINTER_PROFILE_OTHER_VERSION
        // This method updates the default profile for the organization
        [AjaxOnly, HttpPost, ValidateAntiForgeryToken]
        public ActionResult UpdateDefaultProfile(int value)
        {
            new BaseService().DoExecute(u =>
            {
                if (AssignedPolicies == null || !AssignedPolicies.Contains(PAPolicies.CanManagePrinters))
                    throw new DenyAccessException(SR.LackPolicy + " CanManageOrgs.");

                if (!u.Profiles.Any(p => p.ProfileId == value && p.OrganizationId == CurrentUserIdentity.OrganizationId))
                    throw new DenyAccessException("Can not modify PrintProfile outside of your organization context.");

                u.DefaultProfileId = value;
                u.SaveChanges();
            });

            return null;
        }
#else
        // The default profile of the system settings (the profile of a printer without one).
        [AjaxOnly, HttpPost, ValidateAntiForgeryToken]
        public ActionResult UpdateDefaultProfile(int value)
        {
            var result = new ValidateResult();
            if (_printProfileService.Get(value) == null)
                result.AddError("The profile could not be found.", "value");
            else
                _printProfileService.SetDefault(value);
            return Json(new { success = result.Success, errors = result.Errors.Select(e => e.Message) });
        }
#endif
        #endregion

        // Standard Edit Form GET
        [HttpGet]
        public ActionResult Edit(int id = 0)
        {
#if PRINTER_PROFILE_OTHER_VERSION
            ViewBag.EditorId = GetEditorId(id);
#else
            // the profiles the page's profile menu lists
            ViewBag.GrpProfSource = _printProfileService.GetAll().Select(ToListItem).ToList();
#endif
            return View("Edit", CreateViewModel(id));
        }

        // The edit page's OK and Save: the fields its editor shows (name, tracking option, print to
        // file, count as physical) saved at once.
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult Edit(EditViewModel toUpdate)
        {
            var profile = _printProfileService.Get(toUpdate.OwnerId);
            if (profile == null)
                throw new ArgumentException("PrintProfile not found");
            if (!ModelState.IsValidField("Name"))
                return Json(new { success = false, errors = ModelState["Name"].Errors.Select(e => e.ErrorMessage) });

            profile.Name = toUpdate.Name;
            profile.TrackOption = toUpdate.TrackOption;
            profile.TrackPrintToFile = toUpdate.TrackPrintToFile;
            profile.CountAsPhysical = toUpdate.CountAsPhysical;
            var result = _printProfileService.Update(profile);
            return Json(new { success = result.Success, errors = result.Errors.Select(e => e.Message) });
        }

        //For processing Ajax Inline Edits
        [AjaxOnly, HttpPost, ValidateAntiForgeryToken]
        public ActionResult UpdateInline(int id, string name, string value)
        {
#if PRINTER_PROFILE_OTHER_VERSION
            new BaseService().DoExecute(u =>
            {
                var profile = u.Profiles.Single(p => p.ProfileId == id);

                if (AssignedPolicies == null || !AssignedPolicies.Contains(PAPolicies.CanManagePrinters))
                    throw new DenyAccessException(SR.LackPolicy + " CanManageProfiles.");

                if (value == null)
                    throw new ArgumentException("Empty value");

                if (profile == null)
                    throw new ArgumentException("PrintProfile not found");

                if (profile.OrganizationId != CurrentUserIdentity.OrganizationId)
                    throw new DenyAccessException(
                        $"Can not modify PrintProfile outside of your organization context."
                        );

                switch (name)
                {
                    case "ProfileCost":
                        profile.ProfileCost = Math.Round(Convert.ToDecimal(value), 3);
                        if (profile.ProfileCost <= 0)
                            ModelState.AddModelError("ProfileCost", "Itos greater than zero");
                        break;
                }

                SetStateForUpdatedItem(profile, id);

                if (ModelState.IsValid) { u.SaveChanges(); }
                else
                {
                    Values errors = new Values();
                    errors.val = name;
                    errors.msg = ModelState.Values.Last().Errors[0].ErrorMessage;
                    throw new InvalidOperationException(JsonConvert.SerializeObject(errors));
                }

            }, preserveAuditCurrentState: true);
#else
            if (value == null)
                throw new ArgumentException("Empty value");

            var profile = _printProfileService.Get(id);
            if (profile == null)
                throw new ArgumentException("PrintProfile not found");

            switch (name)
            {
                case "Name":
                    profile.Name = value;
                    break;
                case "TrackOption":
                    profile.TrackOption = (PATrackOption)Enum.Parse(typeof(PATrackOption), value);
                    break;
                case "TrackPrintToFile":
                    profile.TrackPrintToFile = Convert.ToBoolean(value);
                    break;
                case "CountAsPhysical":
                    profile.CountAsPhysical = Convert.ToBoolean(value);
                    break;
            }

            var result = _printProfileService.Update(profile);
            if (!result.Success)
                throw new InvalidOperationException(result.Errors.First().Message);
#endif

            return null;
        }

#if PRINTER_PROFILE_OTHER_VERSION
        //For processing batch updates
        [HttpPost, AjaxOnly, ValidateAntiForgeryToken]
        public ActionResult UpdateProfileCosts(List<ProfileListItemViewModel> toUpdate)
        {
            List<string> updatedProfiles = new List<string>();
            new BaseService().DoExecute(u =>
            {
                if (AssignedPolicies == null || !AssignedPolicies.Contains(PAPolicies.CanManagePrinters))
                    throw new DenyAccessException(SR.LackPolicy + " CanManageProfiles.");
                //Only need to update if the item has changed
                toUpdate = toUpdate.Where(t => t.ProfileCost != t.DefaultProfileCost).ToList();
                foreach (ProfileListItemViewModel model in toUpdate)
                {
                    var profile = u.Profiles.First(p => p.ProfileId == model.ProfileId &&
                                  p.OrganizationId == CurrentUserIdentity.OrganizationId);
                    profile.ProfileCost = model.ProfileCost;
                    SetStateForUpdatedItem(profile, model.ProfileId);
                    u.SaveChanges();
                    updatedProfiles.Add(profile.ProfileName + " Profile Base Print Cost Set to " + profile.ProfileCost);
                }

            }, true);

            return Json(updatedProfiles.Any() ? updatedProfiles : null);
        }
#else
        // Several profiles' unit costs at once (black-and-white and colour, their price profiles').
        [HttpPost, AjaxOnly, ValidateAntiForgeryToken]
        public ActionResult UpdateProfileCosts(List<ProfileListItemViewModel> toUpdate)
        {
            var updatedProfiles = new List<string>();
            foreach (var model in toUpdate ?? new List<ProfileListItemViewModel>())
            {
                var profile = _printProfileService.Get(model.PrintProfileId);
                if (profile == null)
                    continue;
                profile.BasicRules = profile.BasicRules ?? new BasicRules();
                profile.BasicRules.PriceProfile = profile.BasicRules.PriceProfile ?? new PriceProfile();
                if (profile.BasicRules.PriceProfile.BWUnitCost == model.BWCost && profile.BasicRules.PriceProfile.ColorUnitCost == model.ColorCost)
                    continue;
                profile.BasicRules.PriceProfile.BWUnitCost = model.BWCost;
                profile.BasicRules.PriceProfile.ColorUnitCost = model.ColorCost;
                if (_printProfileService.Update(profile).Success)
                    updatedProfiles.Add(profile.Name + " Profile Base Print Cost Set to " + model.BWCost + " / " + model.ColorCost);
            }

            return Json(updatedProfiles.Any() ? updatedProfiles : null);
        }
#endif

        // The profile's price profile from its edit form: unit costs and the black-and-white and
        // colour page prices of each paper size (a size left at 0 and 0 has no price of its own).
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult UpdatePriceProfile(PriceProfileViewModel toUpdate)
        {
            if (!ModelState.IsValid)
                return Json(new { success = false, errors = ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage) });

            var owner = GetRulesOwner(toUpdate.OwnerId, toUpdate.SecondaryKey);
            owner.BasicRules = owner.BasicRules ?? new BasicRules();
            owner.BasicRules.PriceProfile = new PriceProfile
            {
                PriceOption = (PAPriceOption)toUpdate.SelectedPriceOption,
                JobType = (PAJobType)toUpdate.SelectedJobType,
                BWUnitCost = toUpdate.BWUnitCost,
                ColorUnitCost = toUpdate.ColorUnitCost,
                SizeOverrides = (toUpdate.SizeOverrides ?? new List<SizeOverrideViewModel>())
                    .Where(o => o.BWPageCost != 0 || o.ColorPageCost != 0)
                    .Select(o => new PriceProfileSizeOverride { PaperSizeId = o.PaperSizeId, BWPageCost = o.BWPageCost, ColorPageCost = o.ColorPageCost })
                    .ToList()
            };
            var result = UpdateRulesOwner(owner, toUpdate.OwnerId, toUpdate.SecondaryKey);
            return Json(new
            {
                success = result.Success,
                errors = result.Errors.Select(e => e.Message)
            });
        }

        #region Edit Inline
        //CREATE
        //View new profile form ( Industry agnostic device create modal )
        [AjaxOrChildActionOnly, HttpGet]
        public ActionResult Create()
        {
            ViewBag.HideDeviceProfile = true;
            var model = new CreateViewModel();
            model.HoldProtocols.Add(new SelectListItem
            {
                Value = "UTF8",
                Text = "UTF8"
            });
            model.HoldProtocols.Add(new SelectListItem
            {
                Value = "Unicode",
                Text = "Unicode",
            });
            model.HoldProtocols.Add(new SelectListItem
            {
                Value = "USASCII",
                Text = "USASCII",
            });
            return PartialView("_ProfileEditModal", model);
        }


        //Process Edit Inline of New Profile form ( Industry agnostic device create modal )
        [AjaxOnly, HttpPost, ValidateAntiForgeryToken]
        public ActionResult Create(CreateViewModel toCreate)
        {
#if PRINTER_PROFILE_OTHER_VERSION
            PrintProfile newProfile;
            new BaseService().DoExecute(u =>
            {
                var n = u.Profiles.Any(p => p.ProfileName == toCreate.ProfileName);
                if (n)
                {
                    ModelState.AddModelError("ProfileName",
                    string.Format("A profile with the name '{0}' already exists.", toCreate.ProfileName));
                }

                if (AssignedPolicies == null || !AssignedPolicies.Contains(PAPolicies.CanManagePrinters))
                    throw new DenyAccessException(SR.LackPolicy + " CanManageProfiles.");
                if (toCreate == null)
                    throw new ArgumentException("Empty value");

                if (ModelState.IsValid)
                {
                    newProfile = PrintProfile.Create(CurrentUserIdentity.OrganizationId,
                       toCreate.ProfileName, u);
                    newProfile.ProfileCost = toCreate.ProfileCost;
                    SetStateForUpdatedItem(newProfile);
                    u.Profiles.Add(newProfile);
                    u.SaveChanges();
                }
                else
                {
                    var modelStateErrors = new StringBuilder();
                    foreach (var ms in ModelState.Values)
                    {
                        if (ms.Errors.Any())
                        {
                            modelStateErrors.AppendLine("Model State Error: " + ms.Errors[0].ErrorMessage);
                        }
                    }
                    throw new InvalidOperationException("Create Post failed :\r\n" + modelStateErrors);
                }
            });
            return Json(new
            {
                success = true
            });
#else
            var result = _printProfileService.Create(new PrintProfile { Name = toCreate.Name, TrackOption = toCreate.TrackOption });
            return Json(new
            {
                success = result.Success,
                errors = result.Errors.Select(e => e.Message)
            });
#endif
        }
        #endregion

        #region Delete
        [HttpPost, ValidateAntiForgeryToken, AjaxOnly]
        public ActionResult Delete(int id)
        {
#if PRINTER_PROFILE_OTHER_VERSION
            new BaseService().DoExecute(u =>
                {
                    if (AssignedPolicies == null || !AssignedPolicies.Contains(PAPolicies.CanManagePrinters))
                        throw new DenyAccessException(SR.LackPolicy + " CanManagePrinters.");

                    var target = u.Profiles.Where(p => p.OrganizationId == CurrentUserIdentity.OrganizationId)
                        .Single(m => m.ProfileId == id);

                    SetStateForDeletedItem(target);
                    u.Profiles.Remove(target);
                    u.SaveChanges();
                });

            return Json(new
            {
                success = true
            });
#else
            var result = _printProfileService.Delete(id);
            return Json(new
            {
                success = result.Success,
                errors = result.Errors.Select(e => e.Message)
            });
#endif
        }
        #endregion

#if PRINTER_PROFILE_OTHER_VERSION
        public ActionResult ProfileMembers(int profileId, string profileName = "")
        {
            List<BasicRulesVm> pList = new List<BasicRulesVm>();

            new BaseService().DoExecute(u =>
            {
                if (AssignedPolicies == null || !AssignedPolicies.Contains(PAPolicies.CanManagePrinters))
                    throw new DenyAccessException(SR.LackPolicy + " CanManagePrinters.");

                var profile = u.Profiles.FirstOrDefault(p => p.ProfileId == profileId &&
                              p.OrganizationId == CurrentUserIdentity.OrganizationId);

                var emRules = u.EffectiveManageRules.Where(r => r.ProfileId == profileId)
                    .Select(r => new { r.PrinterId }).ToList();
                var devIds = emRules.Select(r => r.PrinterId).ToList();

                ViewBag.ProfileId = profile.ProfileId;
                ViewBag.ProfileName = profileName;

                var devList = u.Devices.Where(d => devIds.Contains(d.PrinterId)).Select(d => new { d.PrinterId, d.DeviceName, d.MakeModel } ).ToList();
                pList.AddRange(devList.Select(d => new BasicRulesVm
                {
                   Id = d.PrinterId,
                   Value = d.PrinterId+"-"+d.MakeModel+"  -  "+d.DeviceName,
                   DataOwnerType = DataOwnerType.Printer.GetHashCode()
                }));
            }, preserveAuditCurrentState: false);

            ViewBag.BasicRulesConfig = new BasicRulesConfig
            {
                BasicRuleEditMode = BasicRulesType.ViewRulesOnly,
                UseViewOnlyLabel = true,
                GetDataAction = Url.Action("ProfileMembers"),
                CreateAction = Url.Action("CreateProfileRule"),
                DeleteAction = Url.Action("DeleteProfileRule"),
                EditAction = Url.Action("SaveProfileRuleDescription"),
                BaseRuleInstructions = "",
                BaseRuleDescription = ""
            };
            return View("ProfileMembers", pList);
        }

        protected override BasicRulesOwner GetRulesOwner(int id, string key = "")
        {
            var model = new BasicRulesOwner();
            new BaseService().DoExecute(u =>
            {
                if (AssignedPolicies == null || !AssignedPolicies.Contains(PAPolicies.CanManagePrinters))
                    throw new DenyAccessException(SR.LackPolicy + " CanManagePrinters.");

                model = (from t in u.Profiles
                         where t.ProfileId == id && t.OrganizationId == CurrentUserIdentity.OrganizationId
                         select new BasicRulesOwner()
                         {
                             DataOwnerDescription = t.Description,
                             PolicySection = t.ProfileName,
                             RestrictToAssignment = false
                         }).Single();

                var policies = u.EffectiveAssignedPolicies.Where(p => p.ItemId == id && p.DataOwnerType == DataOwnerType.Profile.GetHashCode()).ToList();

                model.BasicRules = (from tp in u.EffectiveManageRules
                                    where tp.ProfileId == id
                                    select new BasicRule
                                    {
                                        Id = 0,
                                        DataOwnerType = DataOwnerType.Profile,
                                        Value = tp.PrinterId
                                    }).ToList();

                foreach (var p in policies)
                {
                    var br = new BasicRule
                    {
                        DataOwnerType = DataOwnerType.Policy,
                        Value = p.Policy
                    };
                    model.BasicRules.Add(br);
                }
            }, preserveAuditCurrentState: false);
            return model;
        }

        protected override ValidateResult UpdateRulesOwner(BasicRulesOwner updated, int id, string key = "")
        {
            var result = new ValidateResult();
            new BaseService().DoExecute(u =>
            {
                if (AssignedPolicies == null || !AssignedPolicies.Contains(PAPolicies.CanManagePrinters))
                    throw new DenyAccessException(SR.LackPolicy + " CanManagePrinters.");

                if (!u.Profiles.Any(p => p.ProfileId == id && p.OrganizationId == CurrentUserIdentity.OrganizationId))
                    throw new DenyAccessException(
                        $"Can not modify PrintProfile outside of your organization context."
                        );

                u.DeleteProfileRules(updated, id, RulesIns.CanManageDevices);
                result = u.AddProfileRules(updated, id, CurrentUserIdentity.OrganizationId, RulesIns.CanManageDevices);

                u.SaveChanges();
            }
            ,
            preserveAuditCurrentState: true);
            return result;
        }
#else
        // The printers that have the profile.
        public ActionResult ProfileMembers(int profileId, string profileName = "")
        {
            ViewBag.ProfileId = profileId;
            ViewBag.ProfileName = profileName;
            var printers = new PrinterService().Search(new PrinterSearchCriteria { PrinterProfileId = profileId, ConnectionType = (PAPrintConnectType)(-1) }, new PagingInfo { PageSize = int.MaxValue }, out int total);
            return PartialView("ProfileMembers", printers);
        }

        // The profile with its basic rules (its price profile); members and policies are another
        // version's, see README.
        protected override BasicRulesOwner GetRulesOwner(int id, string key = "")
        {
            return _printProfileService.Get(id);
        }

        protected override ValidateResult UpdateRulesOwner(BasicRulesOwner updated, int id, string key = "")
        {
            return _printProfileService.Update((PrintProfile)updated);
        }
#endif

        #region Private Methods
#if PRINTER_PROFILE_OTHER_VERSION

        private List<ProfileListItemViewModel> GetProfileList()
        {
            using (var u = new PAUnitOfWork())
            {

                var profiles = from m in u.Profiles
                               where m.OrganizationId == CurrentUserIdentity.OrganizationId
                                select m;


                var defaultProfileCost =
                      (from o in u.Organizations
                       where o.OrganizationId == CurrentUserIdentity.OrganizationId
                       select o.DefaultProfile.ProfileCost).FirstOrDefault();

                return profiles.Select(item => new
                ProfileListItemViewModel
                {
                    ProfileName = item.ProfileName,
                    DefaultProfileCost = defaultProfileCost,
                    ProfileCost = item.ProfileCost,
                    Description = item.Description,
                    ProfileId = item.ProfileId,
                }).ToList();
            }

        }

#endif

        // This method is bound to the edit action
        private EditViewModel CreateViewModel(int id)
        {
#if !PRINTER_PROFILE_OTHER_VERSION
            var profile = _printProfileService.Get(id);
            var price = profile.BasicRules?.PriceProfile ?? new PriceProfile();
            var sizePrices = price.SizeOverrides ?? new List<PriceProfileSizeOverride>();
            return new EditViewModel
            {
                OwnerId = profile.PrintProfileId,
                Name = profile.Name,
                TrackOption = profile.TrackOption,
                TrackPrintToFile = profile.TrackPrintToFile,
                CountAsPhysical = profile.CountAsPhysical,
                DateModified = profile.DateModified,
                UserModified = profile.UserModified,
                Menu = new ProfileMenu
                {
                    cmdOKOnClick = "savePrinterProfile(true)",
                    cmdSaveOnClick = "savePrinterProfile(false)",
                    selprofassocwto = Enum.GetValues(typeof(PATrackOption)).Cast<PATrackOption>()
                        .Select(o => new SelectListItem { Value = o.ToString(), Text = ((int)o).ToString() }).ToList()
                },
                NtwkProfs = new NetworkProfiles { DefaultProf = ToListItem(_printProfileService.GetDefault()) },
                // every paper size, with the profile's prices for it (0 when it has none)
                BasicRules = new BasicRulesViewModel
                {
                    PriceProfile = new PriceProfileViewModel
                    {
                        OwnerId = profile.PrintProfileId,
                        PriceProfileId = price.PriceProfileId,
                        BWUnitCost = price.BWUnitCost,
                        ColorUnitCost = price.ColorUnitCost,
                        SelectedPriceOption = (int)price.PriceOption,
                        SelectedJobType = (int)price.JobType,
                        SizeOverrides = _paperSizeService.GetAllPaperSizes().Select(p =>
                        {
                            var sizePrice = sizePrices.FirstOrDefault(o => o.PaperSizeId == p.PaperSizeId) ?? new PriceProfileSizeOverride();
                            return new SizeOverrideViewModel
                            {
                                PriceProfileId = price.PriceProfileId,
                                PaperSizeId = p.PaperSizeId,
                                BWPageCost = sizePrice.BWPageCost,
                                ColorPageCost = sizePrice.ColorPageCost,
                                OriginalBWPageCost = sizePrice.BWPageCost,
                                OriginalColorPageCost = sizePrice.ColorPageCost,
                                Description = p.Description,
                                Size = string.Format("{0} x {1} {2}", p.ToUnits(p.Width), p.ToUnits(p.Height), p.UnitType),
                                ListPosition = p.ListPosition
                            };
                        }).ToList()
                    }
                }
            };
#else
            using (var u = new PAUnitOfWork())
            {
                var org = (from o in u.Organizations
                           where o.OrganizationId == CurrentUserIdentity.OrganizationId
                           select o).FirstOrDefault();

                var profile = (from d in u.Profiles
                               where d.ProfileId == id && d.OrganizationId == CurrentUserIdentity.OrganizationId
                               select d).Single();
                var organizationName = "";
                            if (id == org.DefaultProfileId)
                            {
                                BrareTra.RALNOTEC.Models.Organization parent = u.Organizations.FirstOrDefault(o => o.OrganizationId == org.ParentOrganizationId);
                                if(parent != null)
                                {
                                    organizationName = parent.Name + " - " + org.Name;
                                }
                                else
                                {
                                    organizationName = org.Name;
                                }
                            }
                            else
                            {
                                organizationName = org.Name;
                            }
               
                var result = Mapper.Map<EditViewModel>(profile);
                result.OrgName = organizationName;
                return result;
            }
#endif
        }

        private static ProfileListItemViewModel ToListItem(PrintProfile p)
        {
            return p == null ? null : new ProfileListItemViewModel { PrintProfileId = p.PrintProfileId, ProfileName = p.Name, TrackOption = p.TrackOption };
        }

        // Gets profiles sorted and paged
        private static IEnumerable<ProfileListItemViewModel> GetSortedList(PagingInfo pagingInfo, List<ProfileListItemViewModel> items)
        {
            var skipPages = (pagingInfo.CurrentPage - 1) * pagingInfo.ItemsPerPage;

            Func<ProfileListItemViewModel, string> orderBy = item => item.ProfileName;
            int orderByValue = Convert.ToInt32(pagingInfo.SortedBy);
            switch (orderByValue)
            {
                case (int)ProfileListSort.Cost:
                    orderBy = item => item.ProfileCost.ToString("0000000000.0000") + item.ProfileName;
                    break;
                case (int)ProfileListSort.Nameasc:
                case (int)ProfileListSort.Namedesc:
                default:
                    orderBy = item => item.ProfileName;
                    break;
            }

            return (orderByValue % 2 == 1) ?
                items.AsQueryable().OrderBy(orderBy).Skip(skipPages).Take(pagingInfo.ItemsPerPage) :
                items.AsQueryable().OrderByDescending(orderBy).Skip(skipPages).Take(pagingInfo.ItemsPerPage);
        }
        #endregion
    }

}
