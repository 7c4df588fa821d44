/*
 * Code-behind that takes its view model by constructor injection and exposes it, through
 * DataContext, as the navigation view model.
 */
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Infrastructure.Wpf.Navigation;
using System.Windows.Controls;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Visuals.SportsSelections
{
    /// <summary>
    /// Interaction logic for SportsSelectionView.xaml
    /// </summary>
    public partial class SportsSelectionView : UserControl, INavigationView
    {
        public INavigationViewModel ViewModel
        {
            get { return (INavigationViewModel)DataContext; }
            private set { DataContext = value; }
        }

        public SportsSelectionView(SportsSelectionViewModel viewModel)
        {
            // Set before InitializeComponent so the XAML bindings find the view model from the
            // start.
            ViewModel = viewModel;
            InitializeComponent();
        }
    }
}
