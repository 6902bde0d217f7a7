/*
 * Holds the form state for editing an existing user import. It has common fields, then tab
 * settings for profiles, authentication, balances and grouping, plus the importer's own settings
 * object. SelectListItem lists supply dropdown choices, and the matching Selected properties and
 * enum fields carry the posted choices back. Data-annotation attributes check the name, PIN
 * length, balance amounts and grouping inputs during model validation. Their messages come from
 * the ImportExport Common and UserImportExport EditImport resource classes.
 */
using BrareTra.Web.Infrastructure;
using BrareTra.RALNOTEC.UserImportExport;
using BrareTra.RALNOTEC.WebResources.UserImportExport;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.Mvc;
using BrareTra.RALNOTEC.Models;
using EditImport = BrareTra.RALNOTEC.WebResources.UserImportExport.EditImport;

namespace BrareTra.RALNOTEC.Web.ViewModels.UserImportExport
{
  public class EditImportViewModel
  {
    #region Common
    public int TaskId { get; set; }
    [Required(ErrorMessageResourceName = "NameRequired", ErrorMessageResourceType = typeof(BrareTra.RALNOTEC.WebResources.ImportExport.Common))]
    public string Name { get; set; }
    public PAUserImporterTypes ImportType { get; set; }
    /// <summary>
    /// These initializers make a new instance start with confirmation required and the import
    /// schedulable until something sets them otherwise.
    /// </summary>
    public bool ConfirmationRequired { get; set; } = true;
    public bool IsSchedulable { get; set; } = true;

    #endregion
    public BaseUserImporterViewModel ImporterViewModel { get; set; }

    #region Tab View Properties

    #region Profile
    /// <summary>
    /// Items for the user profile dropdown, with SelectedUserProfile holding the chosen value; the
    /// security profile pair below works the same way.
    /// </summary>
    public List<SelectListItem> UserProfiles { get; set; }
    public int SelectedUserProfile { get; set; }

    public List<SelectListItem> SecurityProfile { get; set; }
    public int SelectedSecurityProfile { get; set; }

    public PAUserImporterReassignProfileOptions SelectedReassignProfiles { get; set; }

    public string SecurityProfileDisplaytext { get; set; }
    public string UserProfileDisplaytext { get; set; }
    #endregion

    #region Authentication
    public PAUserImporterPINOptions SelectedPINImport { get; set; }
    public bool ApplyPINToAllUsers { get; set; }

    /// <summary>
    /// Range bounds are inclusive, so 3 and 15 pass, while 2 or 16 fails with the PinLengthError
    /// message.
    /// </summary>
    [Range(3, 15, ErrorMessageResourceName = "PinLengthError", ErrorMessageResourceType = typeof(EditImport))]
    public int PINLength { get; set; }
    public bool SetPINPasswordOnImport { get; set; }
    public bool SetPINPasswordForAllUsers { get; set; }
    public bool SetPINPasswordToPINValue { get; set; }
    public string PINPasswordDefinedAs { get; set; }

    public PAUserImporterCardOptions SelectedCardImport { get; set; }

    public string PINAttribute { get; set; }
    public string CardAttribute { get; set; }

    #endregion

    #region Balance
    /// <summary>
    /// The Cost UIHint makes MVC use the template named Cost for this field; this amount is bounded
    /// from 0 to 99999.99, while the page counts below run from 0 to 99999.
    /// </summary>
    [UIHint("Cost")]
    [RangeWithType(0, 99999.99, false, false, ErrorMessageResourceName = "BalanceCostRangeError", ErrorMessageResourceType = typeof(EditImport))]
    public decimal Balance { get; set; }

    [RangeWithType(0, 99999, true, false, ErrorMessageResourceName = "BalancePageRangeError", ErrorMessageResourceType = typeof(EditImport))]
    public int MonoBalance { get; set; }

    [RangeWithType(0, 99999, true, false, ErrorMessageResourceName = "BalancePageRangeError", ErrorMessageResourceType = typeof(EditImport))]
    public int ColorBalance { get; set; }

    public PAUserImporterBalanceOptions ImportBalanceOptions { get; set; }

    public bool SetBalanceForAllUsers { get; set; }

    #endregion

    #region Grouping
    public PAAllowanceType ProfileAllowanceType { get; set; }
    public PAImportGroupingOptions SelectedGroupingOption { get; set; }
    public bool ApplyGrouingToExistingUsers { get; set; }

    /// <summary>
    /// This check and the one on GroupingSelectedGroups are both keyed to SelectedGroupingOption,
    /// each with a different grouping option value and its own EditImport message.
    /// </summary>
    [RequiredIf("SelectedGroupingOption", PAImportGroupingOptions.AssignFromDirectoryAttribute, false, ErrorMessageResourceName = "GroupginAttributeNameError", ErrorMessageResourceType = typeof(EditImport))]
    public string GroupingAttributeName { get; set; }

    public bool ImportParentOUs { get; set; } = true;

    [RequiredIf("SelectedGroupingOption", PAImportGroupingOptions.AssignToGroup, false, ErrorMessageResourceName = "GroupingUserGroupsError", ErrorMessageResourceType = typeof(EditImport))]
    public List<string> GroupingSelectedGroups { get; set; }

    public List<SelectListItem> Groups { get; set; }

    public string DisplaySelectedGroupNames { get; set; }
    #endregion
    #endregion

    /// <summary>
    /// Starts true, and nothing in this class changes it.
    /// </summary>
    public bool ProfileSettingsIsValid { get; set; } = true;
  }
}
