using System.Collections.Generic;
using System.Web.Mvc;

namespace BrareTra.RALNOTEC.Web.ViewModels.PrinterProfile
{
  /// <summary>
  /// The edit page's menu: its texts, the ids and scripts of its OK and Save buttons (set by the
  /// controller) and the choices its pop-ups list.
  /// </summary>
  public class ProfileMenu
  {
    public string resHints { get; set; } = "Hints";
    public string resApply { get; set; } = "Apply";
    public string resProfiles { get; set; } = "Printer profiles";
    public string resGroupProf { get; set; } = "Profiles";
    public string resCancel { get; set; } = "Cancel";
    public string resCmdDelText { get; set; } = "Delete";
    public string resSqlPromptDel { get; set; } = "Delete this profile?";
    public string resNewDevProfDlg { get; set; } = "New profile";
    public string resCmdOKText { get; set; } = "OK";
    public string resCmdSaveText { get; set; } = "Save";
    public string resLT { get; set; } = "Left";
    public string resRT { get; set; } = "Right";
    public string resColor { get; set; } = "Color";
    public string resColorLbl { get; set; } = "Color pages";
    public string lclEnableAlertsForDevice { get; set; } = "Alerts for the printer";
    public string lclEnableAlertsForParent { get; set; } = "Alerts for its group";
    public string lclEnableTracking { get; set; } = "Tracking";

    public string cmdOKId { get; set; } = "cmdOK";
    public string cmdSaveId { get; set; } = "cmdSave";
    public string cmdOKOnClick { get; set; }
    public string cmdSaveOnClick { get; set; }

    /// <summary>The captions of the copy choices (with or without the tracking option).</summary>
    public Dictionary<string, string> selwtocitems { get; set; } = new Dictionary<string, string>
    {
      { "clonewo", "Copy with the tracking option" },
      { "mixclonewo", "Copy without the tracking option" }
    };

    public MenuEntry selmixed { get; set; } = new MenuEntry { lbEntry = "Mixed" };

    /// <summary>The tracking options a profile can take (Value the name, Text the number).</summary>
    public List<SelectListItem> selprofassocwto { get; set; } = new List<SelectListItem>();

    /// <summary>Alert thresholds: no profile here has any (empty).</summary>
    public List<SelectListItem> selprofassocthresholds { get; set; } = new List<SelectListItem>();
  }

  public class MenuEntry
  {
    public string lbEntry { get; set; }
  }

  public class ProfileTemplate
  {
    public string IPValidationTemplateWebPage { get; set; }
    public string ReportLayout { get; set; }
    public string ReportLayoutTracking { get; set; }
  }

  /// <summary>The default profile, and the networks the page lists printers under (none here).</summary>
  public class NetworkProfiles
  {
    public ProfileListItemViewModel DefaultProf { get; set; }
    public List<Network> NetworkList { get; set; } = new List<Network>();
  }

  public class Network
  {
    public int Network_Id { get; set; }
    public string Name { get; set; }
    public string Note { get; set; }
  }

  public enum ProfileEditMode
  {
    CANCEL,
    DELETE,
    CREATE
  }

  public enum InputAttr
  {
    Enabled,
    Disabled,
    Mixed
  }
}
