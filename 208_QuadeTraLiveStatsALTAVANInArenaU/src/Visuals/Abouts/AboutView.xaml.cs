/*
 * Code-behind for the about dialog. The constructor sets the view model as DataContext before
 * InitializeComponent, so the XAML bindings resolve against it.
 */
using System.Windows.Controls;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Infrastructure.Wpf.Navigation;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Visuals.Abouts
{
    public partial class AboutView : UserControl, IDialogView
    {
        public IDialogViewModel ViewModel
        {
            get => (IDialogViewModel)DataContext;
            private set => DataContext = value;
        }

        public AboutView(AboutViewModel viewModel)
        {
            ViewModel = viewModel;
            InitializeComponent();
        }
    }
}
