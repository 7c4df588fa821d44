/*
 * Code-behind for the update window, bound to the view model given. DataContext is set before
 * InitializeComponent, so the bindings see the view model as soon as the elements are created.
 */
using QuadeTra.LiveStats.AutoUpdater.Windows.Runner.ViewModels;
using System.Windows;

namespace QuadeTra.LiveStats.AutoUpdater.Windows.Runner.Views
{
    /// <summary>
    /// Interaction logic for InstallationView.xaml
    /// </summary>
    public partial class InstallationView : Window
    {
        public InstallationView(IInstallationViewModel installationViewModel)
        {
            DataContext = installationViewModel;
            InitializeComponent();
        }
    }
}
