/*
 * Code-behind for the install window. It lets the user drag the window by pressing the left mouse
 * button anywhere on it, and wires the template's own minimize and close buttons once the content
 * has been drawn.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BrareTra.Common.WPF;

namespace BrareTra.RALNOTEC.BootstrapUI.Views
{
	/// <summary>
	/// Interaction logic for InstallWindow.xaml
	/// </summary>
	public partial class InstallWindow : BaseWindow
	{
		public InstallWindow()
		{
            InitializeComponent();
            this.MouseLeftButtonDown += Window_MouseDown;
        }

        protected override void OnContentRendered(EventArgs e)
        {
           base.OnContentRendered(e);
           // Template parts are looked up after the content renders; if the template has no button
           // with that name, that button simply gets no handler.
           var minButton = this.Template.FindName("btnWinMinimize", this) as Button;
           if (minButton != null)
               minButton.Click += (s, evt) => WindowState = System.Windows.WindowState.Minimized;
            var closeButton = this.Template.FindName("btnWinClose", this) as Button;
            if (closeButton != null)
                closeButton.Click += (s, evt) => this.Close();
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove works only while the left button is held down, which is why the button is
            // checked first.
            if (e.ChangedButton == MouseButton.Left)
                this.DragMove();
        }
    }
}
