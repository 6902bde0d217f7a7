/*
 * Wraps the Windows Forms folder browser behind ISelectFolder: ShowDialog opens it rooted at the
 * computer level with an optional start path and caption, and on OK stores the chosen path for
 * SelectedFolder to return.
 */
using System;
using System.Windows.Forms;

namespace BrareTra.Common.WPF
{
    class CommonSelectFolder : ISelectFolder
    {
        #region Private properties

        private string _selectedFolder;

        #endregion

        #region Provide dialog

        public bool ShowDialog(string startPath = "", string description = "")
        {
            var p = new FolderBrowserDialog
            {
                RootFolder = Environment.SpecialFolder.MyComputer,
                ShowNewFolderButton = true,
                SelectedPath = startPath,
                Description = description
            };
            // Any result other than OK leaves the earlier selection unchanged, so SelectedFolder
            // stays null until a first successful pick.
            if (p.ShowDialog() != DialogResult.OK)
            {
                return false;
            }
            _selectedFolder = p.SelectedPath;
            return true;
        }
        public string SelectedFolder => _selectedFolder;

        #endregion
    }
}
