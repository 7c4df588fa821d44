using GalaSoft.MvvmLight.Threading;
using System.Windows;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Visuals.Shells
{
    public partial class Shell : Window
    {
        public Shell(ShellViewModel viewModel)
        {
            // DataContext is set before InitializeComponent so bindings resolve against the view
            // model as the XAML loads.
            DataContext = viewModel;

            InitializeComponent();

            // Ensures conductors in ViewModels are modifying UI elements on the UI thread
            DispatcherHelper.Initialize();
        }
    }
}
