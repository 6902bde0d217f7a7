/*
 * Holds the wizard's pages keyed by step and picks the first page from the install context and
 * settings. Setting CurrentPage raises the change notification and passes the page to the
 * context's PageShown callback. As a side effect, the constructor records in DBConnWizard whether
 * upgrades are available.
 */
using System.Collections.Generic;
using BrareTra.Common.WPF;
using BrareTra.RALNOTEC.DBConnectionWizard.Infrastructure;
using BrareTra.RALNOTEC.DBConnectionWizard.Models;
using BrareTra.RALNOTEC.DBConnectionWizard.Services;
using BrareTra.RALNOTEC.DBConnectionWizard.Wizards;
using DbMaint.Models;

namespace BrareTra.RALNOTEC.DBConnectionWizard.ViewModels
{
	internal class WizardViewModel : BaseChangeModel
	{
		/// <summary>
		/// The three pages are built once in the constructor and the same instances are reused.
		/// </summary>
		private Dictionary<WizardStep, WizardPage> _pages;
		private WizardPage _currentPage;
		private DatabaseSettings _settings;
		private WizardContext _context;
		private DatabaseManager _databaseManager;

		/// <summary>
		/// Picks the first page: the database's name and place when none is set up yet, else the
		/// current database password when the wizard was started to upgrade a database that needs
		/// it, else the administrator gate.
		/// </summary>
		public WizardViewModel(DatabaseSettings settings, WizardContext context, DatabaseManager databaseManager)
		{
			_settings = settings;
			_context = context;
			_databaseManager = databaseManager;
			_pages = new Dictionary<WizardStep, WizardPage>
			{
				{ WizardStep.DatabaseName, new WizardPage { Step = WizardStep.DatabaseName, Title = "Create the database" } },
				{ WizardStep.AdminCredentials, new WizardPage { Step = WizardStep.AdminCredentials, Title = "Administrator password" } },
				{ WizardStep.PAPassword, new WizardPage { Step = WizardStep.PAPassword, Title = "Upgrade the database" } }
			};
			if (context.FirstTimeInstall)
			{
				CurrentPage = _pages[WizardStep.DatabaseName];
				return;
			}
			// This shared flag is set only on the path that is not a first install, so a first
			// install leaves it unchanged.
			DBConnWizard.UpgradesAvailable = databaseManager.NeedsUpgrade(settings);
			// If an upgrade is available but Action is ChangeConnection, the first page is still
			// AdminCredentials.
			CurrentPage = _pages[DBConnWizard.UpgradesAvailable && settings.Action == MaintenanceAction.UpgradeDatabase ? WizardStep.PAPassword : WizardStep.AdminCredentials];
		}

		public WizardPage CurrentPage
		{
			get
			{
				return _currentPage;
			}
			private set
			{
				// The field is assigned before the notification and PageShown, so their handlers
				// see the new page.
				_currentPage = value;
				OnPropertyChanged("CurrentPage");
				ShowCurrentPage();
			}
		}

		public bool CanMoveNext()
		{
			return true;
		}

		public bool CanMoveBack()
		{
			return true;
		}

		private void ShowCurrentPage()
		{
			// When no callback is set, showing a page does nothing further.
			_context.PageShown?.Invoke(_currentPage);
		}
	}
}
