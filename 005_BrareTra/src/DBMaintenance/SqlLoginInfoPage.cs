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
    }

    /// <summary>
    /// Always true as written, so this page never blocks the next step.
    /// </summary>
    public override bool CanMoveNext()
    {
      return true;
    }

    public string Instructions
    {
      get { return null; }
      set { }
    }

    /// <summary>
    /// A missing server name is reported with text looked up by resource name, not a literal
    /// message.
    /// </summary>
    [Required(ErrorMessageResourceName = "InvalidServerNameRequired", ErrorMessageResourceType = typeof(BrareTra.RALNOTEC.DBConnectionWizard.Resources.SQLLoginInfo))]
    public string ServerName
    {
      get { return null; }
      set { }
    }

    public string DatabaseName
    {
      get { return null; }
      set { }
    }

    public string LoginName
    {
      get { return null; }
      set { }
    }

    /// <summary>
    /// Kept as a SecureString so the password is not held as an ordinary string.
    /// </summary>
    public SecureString SecurePassword
    {
      get { return null; }
      set { }
    }

    public bool UseWindowsAuth
    {
      get { return true; }
      set { }
    }

    /// <summary>
    /// Returns true regardless of UseWindowsAuth, so both flags can read true at once.
    /// </summary>
    public bool UseSQLAuth
    {
      get { return true; }
    }

    public bool NeedDatabase
    {
      get { return true; }
    }
  }
}
