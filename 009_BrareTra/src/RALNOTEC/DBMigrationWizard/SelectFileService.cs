/*
 * Wraps the open-file dialog behind ISelectFileService, storing the chosen files and raising
 * SelectedFilesChanged when they change.
 */
using System;
using Microsoft.Win32;

namespace BrareTra.RALNOTEC.DBMigrationWizard
{
    /// <summary>
    /// File picker behind an interface, so view models can use it without dialog types.
    /// </summary>
    internal interface ISelectFileService
    {
        event EventHandler SelectedFilesChanged;

        string[] SelectedFiles { get; }

        bool ShowDialog(string filter);
    }

    internal class SelectFileService : ISelectFileService
    {
        public event EventHandler SelectedFilesChanged;

        /// <summary>
        /// Starts as an empty array, so readers never see null before the first pick.
        /// </summary>
        public string[] SelectedFiles { get; private set; } = new string[0];

        public bool ShowDialog(string filter)
        {
            var dialog = new OpenFileDialog { Filter = filter, CheckFileExists = true };
            // A cancelled or closed dialog keeps the earlier files and raises no event. The filter
            // takes the dialog's "Text files|*.txt" form, and without Multiselect, FileNames holds
            // one path.
            if (dialog.ShowDialog() != true)
                return false;
            SelectedFiles = dialog.FileNames;
            SelectedFilesChanged?.Invoke(this, EventArgs.Empty);
            return true;
        }
    }
}
