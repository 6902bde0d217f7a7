/*
 * Holds one wizard page's connection settings: server, database name, login, password and
 * authentication mode. Setting ServerName re-runs validation through its Required attribute, and
 * CanMoveNext validates the whole model before reporting. Every setter except SecurePassword's
 * raises a change notification.
 */
using System.ComponentModel.DataAnnotations;
using System.Security;
using DBMaintenance.Pages;

namespace DBMaintenance
{
  internal class SqlLoginInfoPage : WizardPageBase
  {
    private string _instructions;
    private string _serverName;
    private string _databaseName;
    private string _loginName;
    private SecureString _password;
    private bool _useWindowsAuth;

    public override PageId PageType
    {
      get { return default(PageId); }
    }

    public override void Initialize()
    {
      Instructions = "The folder of the database file (the server) and the database's name.";
    }

    /// <summary>
    /// The page's values pass their checks (a server is named).
    /// </summary>
    public override bool CanMoveNext()
    {
      ValidateModel();
      return !HasErrors;
    }

    public string Instructions
    {
      get { return _instructions; }
      set { ChangeNotifyProperty(ref _instructions, value); }
    }

    /// <summary>
    /// Required fails on null and, by default, on an empty string; the message comes from a
    /// resource.
    /// </summary>
    [Required(ErrorMessageResourceName = "InvalidServerNameRequired", ErrorMessageResourceType = typeof(BrareTra.RALNOTEC.DBConnectionWizard.Resources.SQLLoginInfo))]
    public string ServerName
    {
      get { return _serverName; }
      set { SetValidateModelProperty(ref _serverName, value); }
    }

    public string DatabaseName
    {
      get { return _databaseName; }
      set { ChangeNotifyProperty(ref _databaseName, value); }
    }

    public string LoginName
    {
      get { return _loginName; }
      set { ChangeNotifyProperty(ref _loginName, value); }
    }

    public SecureString SecurePassword
    {
      get { return _password; }
      // No notification is raised, so a bound view will not refresh when this changes.
      set { _password = value; }
    }

    public bool UseWindowsAuth
    {
      get { return _useWindowsAuth; }
      // UseSQLAuth is derived from this field, so its change must be announced here or bindings to
      // it go stale.
      set { ChangeNotifyProperty(ref _useWindowsAuth, value); OnPropertyChanged("UseSQLAuth"); }
    }

    public bool UseSQLAuth
    {
      get { return !_useWindowsAuth; }
    }

    public bool NeedDatabase
    {
      get { return true; }
    }
  }
}
