using System.Collections.Generic;
using BrareTra.Common.WPF;
using BrareTra.RALNOTEC.DBConnectionWizard.Infrastructure;
using BrareTra.RALNOTEC.DBConnectionWizard.Models;
using BrareTra.RALNOTEC.DBConnectionWizard.Services;

namespace BrareTra.RALNOTEC.DBConnectionWizard.ViewModels
{
	internal class WizardViewModel : BaseChangeModel
	{
		/// <summary>
		/// The dictionary holds at most one page per WizardStep, since a key cannot repeat.
		/// </summary>
		private Dictionary<WizardStep, WizardPage> _pages;
		private object _currentPage;
		private object _settings;
		private object _context;
		private object _databaseManager;

		public WizardViewModel(DatabaseSettings settings, WizardContext context, DatabaseManager databaseManager)
		{
		}

		public WizardPage CurrentPage
		{
			get
			{
				return null;
			}
			// The setter is private, so only this view model can switch pages.
			private set
			{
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
		}
	}
}
