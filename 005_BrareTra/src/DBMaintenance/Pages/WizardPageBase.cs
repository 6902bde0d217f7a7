using System;
using BrareTra.Common.WPF;
using BrareTra.RALNOTEC.DBConnectionWizard.Models;
using DbMaint.Services;

namespace DBMaintenance.Pages
{
    /// <summary>
    /// A page of the database maintenance wizard.
    /// </summary>
    internal abstract class WizardPageBase : BaseViewModel
    {
        public abstract PageId PageType { get; }

        public abstract void Initialize();

        public abstract bool CanMoveNext();
    }

    internal enum PageId
    {
        SqlLoginInfo
    }
}

namespace DBMaintenance.Data
{
    /// <summary>
    /// The database the maintenance wizard sets up, and the service that does it.
    /// </summary>
    internal class WizardContext
    {
        public DatabaseSettings Settings { get; set; }

        public IDatabaseService Database { get; set; }
    }
}

namespace DBMaintenance.Validation
{
    /// <summary>
    /// What a page is checked for before the wizard moves on.
    /// </summary>
    internal class PageValidationContext
    {
    }
}

namespace DBMaintenance
{
    /// <summary>
    /// A wizard of pages that ends by asking to quit.
    /// </summary>
    internal interface IWizard
    {
        Pages.WizardPageBase CurrentPage { get; }

        event EventHandler QuitRequested;
    }
}
