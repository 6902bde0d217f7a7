/*
 * Carries one print job's details to and from an edit page: who printed what on which device, page
 * and copy counts, its costs and its origin. It adds these to what NavigationHeaderViewModel
 * supplies and has no logic of its own, so each value is only what the code that builds or binds
 * it puts there.
 */
namespace BrareTra.RALNOTEC.Web.ViewModels.Job
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using BrareTra.RALNOTEC.Models;
    using BrareTra.RALNOTEC.Web.ViewModels.Common;
    using BrareTra.RALNOTEC.Web.ViewModels.Shared;

    public class EditViewModel : NavigationHeaderViewModel
    {
        /// <summary>
        /// Unlike every other member this is a public field, not an auto-property.
        /// </summary>
        public ChangeCustomFieldsViewModel CustomFields;

        public int JobId { get; set; }
        /// <summary>
        /// The page's own id and name (the precompiled Job/Edit view shows its tabs only for a named job).
        /// </summary>
        public int Id { get; set; }
        public string JobName { get; set; }
        public int CompanyId { get; set; }
        public string UserDisplayName { get; set; }
        public int UserId { get; set; }
        public int DeviceId { get; set; }
        public string DeviceName { get; set; }
        /// <summary>
        /// Nullable, so a job can have no copier type at all, which is distinct from any enum
        /// value.
        /// </summary>
        public PACopierType? CopierType { get; set; }
        public string DocumentName { get; set; }
        /// <summary>
        /// Left unset, this holds DateTime.MinValue rather than null, since DateTime is a value
        /// type.
        /// </summary>
        public System.DateTime DatePrinted { get; set; }
        public string Comments { get; set; }
        public int TotalUnits { get; set; }
        public string TotalUnitLabel { get; set; }
        /// <summary>
        /// The UIHint makes MVC render this and the other marked decimals with a template named
        /// "Cost" instead of the default one for decimal; unset, they show 0.
        /// </summary>
        [UIHint("Cost")]
        public decimal JobCost { get; set; }
        public string TrackedAs { get; set; }
        public bool PoppedEarly { get; set; }
        public int BWPages { get; set; }
        public int ColorPages { get; set; }
        public int PagesPerSheet { get; set; }
        public int Copies { get; set; }
        public bool CountAsSheets { get; set; }
        public bool IsColor { get; set; }
        public bool IsDuplex { get; set; }
        /// <summary>
        /// Both lists start as null; code that builds the model must assign them before a view
        /// enumerates them.
        /// </summary>
        public List<PageSetViewModel> PageSets { get; set; }
        public List<CustomFieldCostModifierViewModel> CustomFieldCostModifiers { get; set; }
        public int SelectedPriceOption { get; set; }
        [UIHint("Cost")]
        public decimal BaseBWUnitCost { get; set; }
        [UIHint("Cost")]
        public decimal BaseColorUnitCost { get; set; }
        /// <summary>
        /// Nothing in this class ties the override flags to the overridden values, so setting a
        /// flag leaves those values unchanged.
        /// </summary>
        public bool OverrideUnitCosts { get; set; }
        [UIHint("Cost")]
        public decimal OverriddenBWUnitCosts { get; set; }
        [UIHint("Cost")]
        public decimal OverriddenColorUnitCosts { get; set; }
        public bool OverrideAddedCosts { get; set; }
        [UIHint("Cost")]
        public decimal OverriddenAddedCosts { get; set; }
        [UIHint("Cost")]
        public decimal AdjustedBWUnitCost { get; set; }
        [UIHint("Cost")]
        public decimal AdjustedColorUnitCost { get; set; }
        [UIHint("Cost")]
        public decimal AdjustedAddedCosts { get; set; }
        [UIHint("Cost")]
        public decimal ActualBWUnitCost { get; set; }
        [UIHint("Cost")]
        public decimal ActualColorUnitCost { get; set; }
        [UIHint("Cost")]
        public decimal ActualAddedCosts { get; set; }
        public JobCostModifierViewModel JobCostModifiers { get; set; }
        public CustomFieldCostModifierViewModel ToEdit { get; set; }
        public int SelectedJobType { get; set; }
        public int SelectedJobFrom { get; set; }
        public string ComputerName { get; set; }
        public string ProcessName { get; set; }
        public bool PrintedToFile { get; set; }
        public string OperatingSystem { get; set; }
        public string PrintDriverName { get; set; }
        public string PrintDriverVersion { get; set; }
        public System.DateTime DateModified { get; set; }
        public string UserModified { get; set; }
    }
}
