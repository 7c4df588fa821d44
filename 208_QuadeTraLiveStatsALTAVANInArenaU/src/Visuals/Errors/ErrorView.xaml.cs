/*
 * Hosts the error dialog, storing its view model as the DataContext so the dialog code and the
 * XAML bindings read the same object.
 */
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Infrastructure.Wpf.Navigation;
using System.Windows;
using System.Windows.Controls;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Visuals.Errors
{
    public partial class ErrorView : UserControl, IDialogView
    {   
        public IDialogViewModel ViewModel
        {
            get => (IDialogViewModel)DataContext;
            private set => DataContext = value;
        }

        public ErrorView(ErrorViewModel viewModel)
        {
            // Set before InitializeComponent so bindings attach to the view model on creation.
            ViewModel = viewModel;

            InitializeComponent();
        }
    }
}
