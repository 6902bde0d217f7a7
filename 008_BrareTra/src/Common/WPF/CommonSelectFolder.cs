using System;
using System.Windows.Forms;

namespace BrareTra.Common.WPF
{
    /// <summary>
    /// Folder picker behind an interface, so view models can use it without Windows Forms types.
    /// </summary>
    public interface ISelectFolder
    {
        bool ShowDialog(string startPath = "", string description = "");
        string SelectedFolder { get; }
    }

    /// <summary>
    /// Use Win Forms Folder dialog rather than the WPF version which is unreliable and hard to customize.
    /// </summary>
    public class CommonSelectFolder : ISelectFolder
    {
        /// <summary>
        /// Holds the last accepted folder. Cancelling leaves it unchanged.
        /// </summary>
        private string _selectedFolder = "";

        /// <summary>
        /// Show the dialog
        /// </summary>
        /// <param name="startPath"></param>
        /// <param name="description"></param>
        /// <returns></returns>
        public bool ShowDialog(string startPath = "", string description = "")
        {
            FolderBrowserDialog folderBrowser = new FolderBrowserDialog();
            // Browsing is rooted at Computer so every drive can be reached.
            folderBrowser.RootFolder = Environment.SpecialFolder.MyComputer;
            folderBrowser.ShowNewFolderButton = true;
            folderBrowser.Description = description;
            folderBrowser.SelectedPath = startPath;
            // Only OK updates SelectedFolder and returns true.
            if (folderBrowser.ShowDialog() == DialogResult.OK)
            {
                _selectedFolder = folderBrowser.SelectedPath;
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Holds the Selected Folder.
        /// </summary>
        public string SelectedFolder { get { return _selectedFolder; } }
    }
}
