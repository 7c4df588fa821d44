/*
 * Code-behind that receives the status view model by injection and exposes it, through
 * DataContext, as the navigation view model.
 */
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Infrastructure.Wpf.Navigation;
using System.Windows.Controls;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Visuals.Statuses
{
    /// <summary>
    /// Interaction logic for StatusView.xaml
    /// </summary>
    public partial class StatusView : UserControl, INavigationView
    {
        public INavigationViewModel ViewModel
        {
            get { return (INavigationViewModel)DataContext; }
            private set { DataContext = value; }
        }

        public StatusView(StatusViewModel viewModel)
        {
            // Set before InitializeComponent so the XAML bindings see it as they are created.
            ViewModel = viewModel;
            InitializeComponent();
        }
    }
}
