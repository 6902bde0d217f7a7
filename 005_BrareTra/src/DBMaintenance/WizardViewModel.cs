using System;
using System.Collections.Generic;
using System.ComponentModel;
using BrareTra.Common.Engines;
using BrareTra.Common.WPF;
using DBMaintenance.Pages;
using DBMaintenance.Data;
using DBMaintenance.Validation;

namespace DBMaintenance
{
  internal class WizardViewModel : BaseViewModel, IWizard
  {
    private WizardContext _context;
    private List<WizardPageBase> _pages;
    private WizardPageBase _currentPage;

    /// <summary>
    /// The first-time setup of the database: its connection page, filled from the context's
    /// settings; Next creates the database (or takes the one there) and saves its connection.
    /// </summary>
    public WizardViewModel(WizardContext context)
    {
      _context = context;
      InitPages();
      CreateCommands();
    }

    /// <summary>
    /// The current page's checks; the optional validation argument is not read.
    /// </summary>
    public bool IsValidPage(PageValidationContext validation = null)
    {
      return _currentPage.CanMoveNext();
    }

    public WizardPageBase CurrentPage { get { return _currentPage; } }

    public bool CanMoveNext
    {
      get { return IsValidPage(); }
    }

    public RelayCommand ExitCommand { get; private set; }

    public RelayCommand ResetTabCommand { get; private set; }

    public RelayCommand MoveNextCommand { get; private set; }
    public RelayCommand MovePreviousCommand { get; private set; }

    public void CreateCommands()
    {
      ExitCommand = new RelayCommand(Exit_Execute);
      ResetTabCommand = new RelayCommand(() => _currentPage.Initialize());
      MoveNextCommand = new RelayCommand(MoveNext_Execute);
      // the connection page is the only one: there is none before it
      MovePreviousCommand = new RelayCommand(MovePrevious_Execute, () => false);
    }

    public void InitPages()
    {
      var settings = _context.Settings;
      var login = new SqlLoginInfoPage { ServerName = settings.ServerName, DatabaseName = settings.DatabaseName, LoginName = settings.LoginName, SecurePassword = settings.Password, UseWindowsAuth = settings.UseWindowsAuth };
      _pages = new List<WizardPageBase> { login };
      _currentPage = login;
      _currentPage.Initialize();
      _currentPage.PropertyChanged += currentPage_PropertyChanged;
    }

    public event EventHandler QuitRequested;

    public void CheckForInternet()
    {
    }

    void currentPage_PropertyChanged(object sender, PropertyChangedEventArgs args)
    {
      OnPropertyChanged("CanMoveNext");
    }

    /// <summary>
    /// Returns true whatever page is showing, so the close check never holds the window open.
    /// </summary>
    public override bool HandleWindowClosing()
    {
      return true;
    }

    void Exit_Execute()
    {
      QuitRequested?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Creates the database the page names, or takes the one there when it holds BrareTra's
    /// tables, and saves its connection file; then the wizard quits. Else the page tells why.
    /// </summary>
    void MoveNext_Execute()
    {
      if (!IsValidPage())
        return;
      var page = (SqlLoginInfoPage)_currentPage;
      var settings = _context.Settings;
      settings.ServerName = page.ServerName;
      settings.DatabaseName = page.DatabaseName;
      settings.LoginName = page.LoginName;
      settings.Password = page.SecurePassword;
      settings.UseWindowsAuth = page.UseWindowsAuth;
      settings.ConnectPath = settings.ConnectPath ?? PA7Paths.ConnectPath;
      var database = _context.Database;
      if (database.DatabaseExists(settings) ? database.IsValidDatabase(settings) && database.SaveConnectionInfo(settings) : database.CreateDatabase(settings))
        Exit_Execute();
      else
        page.Instructions = "The database " + settings.DatabaseFile + " could not be created, or it holds no BrareTra tables.";
    }

    void MovePrevious_Execute()
    {
    }
  }
}
