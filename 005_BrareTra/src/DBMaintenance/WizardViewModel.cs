using System;
using System.ComponentModel;
using BrareTra.Common.WPF;
using DBMaintenance.Data;
using DBMaintenance.Validation;

namespace DBMaintenance
{
  internal class WizardViewModel : BaseViewModel, IWizard
  {
    private object _context;
    private object _pages;
    private object _currentPage;

    public WizardViewModel(WizardContext context)
    {
    }

    /// <summary>
    /// Always returns true as written; the optional validation argument is not read.
    /// </summary>
    public bool IsValidPage(PageValidationContext validation = null)
    {
      return true;
    }

    /// <summary>
    /// Returns null, so callers get no page object from this getter.
    /// </summary>
    public WizardPageBase CurrentPage { get { return null; } }

    /// <summary>
    /// Always true in this body, so nothing here blocks moving forward.
    /// </summary>
    public bool CanMoveNext
    {
      get { return true; }
    }

    public RelayCommand ExitCommand { get; private set; }

    public RelayCommand ResetTabCommand { get; private set; }

    public RelayCommand MoveNextCommand { get; private set; }
    public RelayCommand MovePreviousCommand { get; private set; }

    public void CreateCommands()
    {
    }

    public void InitPages()
    {
    }

    public event EventHandler QuitRequested;

    public void CheckForInternet()
    {
    }

    void currentPage_PropertyChanged(object sender, PropertyChangedEventArgs args)
    {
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
    }

    void MoveNext_Execute()
    {
    }

    void MovePrevious_Execute()
    {
    }
  }
}
