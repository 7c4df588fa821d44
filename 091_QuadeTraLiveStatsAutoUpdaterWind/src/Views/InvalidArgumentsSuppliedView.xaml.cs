/*
 * Code-behind for the invalid-arguments window. The view model is assigned as DataContext before
 * InitializeComponent, so the XAML's bindings find it as the elements are created.
 */
using QuadeTra.LiveStats.AutoUpdater.Windows.Runner.ViewModels;
using System.Windows;

namespace QuadeTra.LiveStats.AutoUpdater.Windows.Runner.Views
{
    /// <summary>
    /// Interaction logic for InvalidArgumentsSuppliedView.xaml
    /// </summary>
    public partial class InvalidArgumentsSuppliedView : Window
    {
        public InvalidArgumentsSuppliedView(IInvalidArgumentsViewModel viewModel)
        {
            DataContext = viewModel;
            InitializeComponent();
        }
    }
}
