/*
 * Fills the license page's rich text box with an RTF document embedded in the assembly when the
 * control loads.
 */
using BrareTra.RALNOTEC.BootstrapUI.ViewModels;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace BrareTra.RALNOTEC.BootstrapUI.Views
{
	/// <summary>
	/// Interaction logic for LicenseAgreement.xaml
	/// </summary>
	public partial class LicenseAgreement : UserControl
	{
		public LicenseAgreement()
		{
			this.InitializeComponent();
		}

		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			var asm = Assembly.GetExecutingAssembly();
			// The name must match the embedded resource's full manifest name, including the
			// namespace path.
			var stream = asm.GetManifestResourceStream("BrareTra.RALNOTEC.BootstrapUI.Resources.licenseagreement.rtf");
			rtfLicenseAgreement.Selection.Load(stream, DataFormats.Rtf);
		}
	}
}
