using BrareTra.Common.WPF;
using System.ComponentModel.DataAnnotations;
using System;
using BrareTra.RALNOTEC.ClientStatusDeploy.Resources;

namespace BrareTra.RALNOTEC.ClientStatusDeploy.InstallClientDialog
{
    /// <summary>
    /// Plain holder for the text the about dialog shows; nothing here fills or checks the values.
    /// </summary>
    internal class AboutDialogViewModel : BaseDialogViewModel
    {
        public string ProductName
        {
            get;
            set;
        }

        public string Version
        {
            get;
            set;
        }

        public string Copyright
        {
            get;
            set;
        }
    }
}
