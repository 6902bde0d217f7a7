/*
 * Shows the About window, whose content comes entirely from its markup through
 * InitializeComponent.
 */
using BrareTra.Common.WPF;

namespace BrareTra.RALNOTEC.ClientStatusDeploy
{
    public partial class AboutWindow : BaseWindow
    {
        public AboutWindow()
        {
            InitializeComponent();
        }
    }
}
