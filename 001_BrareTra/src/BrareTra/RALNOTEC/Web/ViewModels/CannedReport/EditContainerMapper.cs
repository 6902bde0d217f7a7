using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;

namespace BrareTra.RALNOTEC.Web.ViewModels.CannedReport
{
    public class EditContainerViewModel{
        public bool IsComposite { get; set; } = true;
        public bool IsSchedulable { get; set; } = true;
        public bool MustReviewBeforeRun { get; set; } = true;
        public string Name { get; set; }
        public string PreparedBy { get; set; }
        public string PreparedFor { get; set; }
        public int ContainerId { get; set; }
        public bool TableOfContentsEnabled { get; set; } = true;
        public bool TitlePageEnabled { get; set; } = true;
        public ReportPaperSize PaperType { get; set; }

        // the container forms' shared fields (ASP EditContainerSharedFields and the forms rendering it): the
        // name, template and date range are the container's; eligibility and the schedule defaults have no
        // place on a container and are shown only; lists of what this program does not keep stay empty
        public string ReportFriendlyName { get { return Name; } set { Name = value; } }
        public string TemplateId { get; set; }
        public PADateRangeType DefaultDateRange { get; set; }
        public DateTime? DateFrom { get; set; }
        public DateTime? DateTo { get; set; }
        public object breadCrumbsViewModel { get; set; }
        public SearchParametersViewModel SearchParameters { get; set; } = new SearchParametersViewModel();
        public List<SelectListItem> AvailableSubReportTemplates { get; set; } = new List<SelectListItem>();
        public List<SelectListItem> AvailableEligiblePrinters { get; set; } = new List<SelectListItem>();
        public List<SelectListItem> AvailableEligibleUsers { get; set; } = new List<SelectListItem>();
        public List<SelectListItem> AvailableEligibleWorkstations { get; set; } = new List<SelectListItem>();
        public List<SelectListItem> AvailableEligiblePrinterGroups { get; set; } = new List<SelectListItem>();
        public List<string> SelectedEligiblePrinterIds { get; set; } = new List<string>();
        public List<string> SelectedEligibleUserIds { get; set; } = new List<string>();
        public List<string> SelectedEligibleWorkstationIds { get; set; } = new List<string>();
        public List<string> SelectedEligiblePrinterGroupIds { get; set; } = new List<string>();
        // the forms hand their shared fields a new model that carries neither list over
        public List<SelectListItem> AvailableDays { get; set; } = Options(typeof(DayOfWeek));
        public List<SelectListItem> AvailableDateRanges { get; set; } = Options(typeof(PADateRangeType));
        public List<SelectListItem> AvailableFileTypes { get; set; } = new List<SelectListItem>();
        public List<SelectListItem> AvailableDistributionPrinters { get; set; } = new List<SelectListItem>();
        public List<SelectListItem> AvailableServices { get; set; } = new List<SelectListItem>();
        public DayOfWeek DefaultDay { get; set; }
        public DateTime? DefaultStartDateTime { get; set; }
        public string DefaultOutputFormat { get; set; }
        public string DefaultDistributionEmail { get; set; }
        public int DefaultPrinterId { get; set; }
        public string DefaultService { get; set; }
        public string DefaultGroupingLevel { get; set; }
        public string DefaultScheduledTime { get; set; }

        // each value once: PADateRangeType.custom names Custom again
        private static List<SelectListItem> Options(Type values)
        {
            return Enum.GetNames(values).Distinct(StringComparer.OrdinalIgnoreCase).Select(v => new SelectListItem { Value = v, Text = v }).ToList();
        }
    }

    /// <summary>The report search parameters of the container forms: grouping levels and services (none kept here).</summary>
    public class SearchParametersViewModel
    {
        public List<SelectListItem> AvailableGroupingLevels { get; set; } = new List<SelectListItem>();
        public List<SelectListItem> AvailableServices { get; set; } = new List<SelectListItem>();
    }

    /// <summary>What the container forms read of the signed-in user (Session[RuntimeSessionKey.User]).</summary>
    public interface IUserOptions
    {
        bool IsWebUserPrinterSpecific { get; }
        bool IsWebUserUserSpecific { get; }
        bool IsWebUserWorkstationSpecific { get; }
    }

    /// <summary>A web user of this program: none is limited to some printers, users or workstations.</summary>
    public class WebUserOptions : IUserOptions
    {
        public bool IsWebUserPrinterSpecific { get { return false; } }
        public bool IsWebUserUserSpecific { get { return false; } }
        public bool IsWebUserWorkstationSpecific { get { return false; } }
    }

    public static class RuntimeSessionKey
    {
        public const string User = "User";
    }
    /// <summary>
    /// Shared by edit forms whose view model derives from EditContainerViewModel; new() lets the
    /// base create a fresh TViewModel.
    /// </summary>
    public abstract class EditContainerMapper<TViewModel> : BaseModelMapper<TViewModel, CannedReportContainer> where TViewModel : EditContainerViewModel,new()
    {
        public override void MapToDomain(CannedReportContainer existingDomain, TViewModel model)
        {
            existingDomain.IsComposite = model.IsComposite;
            existingDomain.IsSchedulable = model.IsSchedulable;
            existingDomain.MustReviewBeforeRun = model.MustReviewBeforeRun;
            // The id comes from the form, so a wrong or zero ContainerId points the mapping at
            // another container.
            existingDomain.Id = model.ContainerId;
            existingDomain.Title = model.Name;
            existingDomain.PreparedBy = model.PreparedBy;
            existingDomain.PreparedFor = model.PreparedFor;
            existingDomain.TableOfContentsEnabled = model.TableOfContentsEnabled;
            existingDomain.TitlePageEnabled = model.TitlePageEnabled;
            // Paper size is stored as the enum's integer value, so renumbering ReportPaperSize
            // changes the meaning of saved containers.
            existingDomain.ReportPaperSize = (int)model.PaperType;
            existingDomain.ReportTemplateResourceName = model.TemplateId;
            existingDomain.RangeType = model.DefaultDateRange;
            existingDomain.CustomRangeStart = model.DateFrom;
            existingDomain.CustomRangeEnd = model.DateTo;
        }

        public override void MapToModel(TViewModel existingModel, CannedReportContainer domainModel)
        {
            existingModel.ContainerId = domainModel.Id;
            existingModel.IsComposite = domainModel.IsComposite;
            existingModel.IsSchedulable = domainModel.IsSchedulable;
            existingModel.MustReviewBeforeRun = domainModel.MustReviewBeforeRun;
            existingModel.Name = domainModel.Title;
            existingModel.PreparedBy = domainModel.PreparedBy;
            existingModel.PreparedFor = domainModel.PreparedFor;
            existingModel.TableOfContentsEnabled = domainModel.TableOfContentsEnabled;
            existingModel.TitlePageEnabled = domainModel.TitlePageEnabled;
            // A stored integer with no matching enum member still casts without error and yields
            // an unnamed ReportPaperSize value.
            existingModel.PaperType = (ReportPaperSize)domainModel.ReportPaperSize;
            existingModel.TemplateId = domainModel.ReportTemplateResourceName;
            existingModel.DefaultDateRange = domainModel.RangeType;
            existingModel.DateFrom = domainModel.CustomRangeStart;
            existingModel.DateTo = domainModel.CustomRangeEnd;
        }
    }
}
