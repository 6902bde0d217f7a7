/*
 * View model for the install-folder page. It lists fixed drives with their free space once, at
 * construction. It keeps the typed or browsed folder, trimmed, in InstallFolder, with Next enabled
 * only while that is non-empty. Its folder browser, through ISelectFolder, appends the product
 * folder name to the chosen path. Validate accepts only a rooted path on a fixed drive with at
 * least 5 GiB free, shows one message per failure, and stores the folder in the shared config only
 * on success.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using BrareTra.Common.WPF;
using BrareTra.RALNOTEC.BootstrapUI.Infrastructure;
using BrareTra.RALNOTEC.BootstrapUI.Models;
using Resx = BrareTra.RALNOTEC.BootstrapUI.Resources.SelectInstallFolder;

namespace BrareTra.RALNOTEC.BootstrapUI.ViewModels
{
    internal class SelectInstallFolderViewModel : BaseWizardViewModel
    {
        private string _installFolder;
        private ObservableCollection<string> _drives;
        private ISelectFolder _folderService;

        public SelectInstallFolderViewModel(InstallerConfig installConfig, ISelectFolder folderService, IMessageBoxService messageBoxService)
            : base(installConfig, messageBoxService)
        {
            _folderService = folderService;
            BrowseCommand = new RelayCommand(() => BrowseExecute());

            PopulateDrives();


            InstallFolder = installConfig.InstallFolder;
        }

        public override InstallWorkflowStep Step
        {
            get { return InstallWorkflowStep.SelectInstallFolder; }
        }

        public RelayCommand BrowseCommand { get; private set; }
        public void BrowseExecute()
        {
            var folder = InstallFolder;
            // Walks up to the nearest existing ancestor so the dialog opens on a real folder; e.g.
            // C:\Apps\New\Sub with only C:\Apps present becomes C:\Apps. The loop stops at the
            // root, where GetDirectoryName returns null.
            while (!string.IsNullOrEmpty(folder) && !Directory.Exists(folder) && Path.GetDirectoryName(folder) != null)
            {
                folder = Path.GetDirectoryName(folder);
            }


            if (_folderService.ShowDialog(folder, Resx.BrowseInstructions))
            {
                folder = _folderService.SelectedFolder;

                // Example: picking D:\Tools gives D:\Tools combined with DefaultProductFolder; a
                // path already ending in that name is kept as is.
                if (!folder.EndsWith(_installConfig.DefaultProductFolder))
                {
                    folder = Path.Combine(folder, _installConfig.DefaultProductFolder);
                }

                InstallFolder = folder;
            }
        }

        public string InstallFolder
        {
            get { return _installFolder; }
            set
            {
                // Null becomes empty and whitespace is trimmed, so a blank entry disables Next.
                ChangeNotifyProperty(ref _installFolder, (value ?? "").Trim());
                CanMoveNext = !string.IsNullOrEmpty(_installFolder);
            }
        }

        public ObservableCollection<string> Drives { get { return _drives; } }

        public override bool Validate()
        {
            var result = true;

            if (string.IsNullOrEmpty(InstallFolder))
            {
                result = false;
                ShowMessage(Resx.InstallFolderInvalid);
            }
            else
            {
                // GetPathRoot gives e.g. "D:\" for D:\Tools, which is matched case-insensitively
                // against DriveInfo.Name. A relative path has an empty root and is rejected below.
                var drive = Path.GetPathRoot(InstallFolder);
                if (!string.IsNullOrEmpty(drive))
                {
                    var driveInfo = DriveInfo.GetDrives().Where(d => string.Equals(d.Name, drive, StringComparison.OrdinalIgnoreCase)).SingleOrDefault();
                    if (driveInfo != null)
                    {   
                        if (driveInfo.DriveType == DriveType.Fixed)
                        {
                            // 5L * 1024 * 1024 * 1024 = 5,368,709,120 bytes; the long literals
                            // keep the product from overflowing int.
                            if (driveInfo.AvailableFreeSpace < (5L * 1024L * 1024L * 1024L))
                            {
                                result = false;
                                ShowMessage(Resx.DriveTooSmall);
                            }
                        }
                        else
                        {
                            result = false;
                            ShowMessage(Resx.DriveNotFixed);
                        }
                    }
                    else
                    {
                        result = false;
                        ShowMessage(Resx.InstallFolderInvalid);
                    }
                }
                else
                {
                    result = false;
                    ShowMessage(Resx.InstallFolderInvalid);
                }
            }

            if (result)
            {
                // The config is updated only after every check has passed.
                _installConfig.InstallFolder = InstallFolder;
            }

            return result;
        }

        private void PopulateDrives()
        {
            _drives = new ObservableCollection<string>();
            var drives = DriveInfo.GetDrives();

            foreach (var drive in drives)
            {
                if (drive.DriveType == DriveType.Fixed)
                {
                    // Any exception while reading a drive leaves that drive out of the list
                    // instead of failing construction.
                    try
                    {
                        // Bytes divided by 1024 three times give gigabytes; e.g. 10,737,418,240
                        // bytes shows as 10.
                        float freeSpaceGB = drive.AvailableFreeSpace / 1024.0F;

                        freeSpaceGB /= 1024.0F;
                        freeSpaceGB /= 1024.0F;

                        _drives.Add(string.Format(Resx.DriveInfoFormat, drive.Name, freeSpaceGB));
                    }
                    catch { }
                }
            }
        }

    }
}
