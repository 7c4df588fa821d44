/*
 * Hosts the connection edit dialog and exposes its view model, passed in by the constructor, as
 * the DataContext through IDialogView.
 */
using System.Windows.Controls;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Infrastructure.Wpf.Navigation;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Visuals.Connections.Edits
{
    /// <summary>
    /// Interaction logic for ConnectionEditView.xaml.
    /// </summary>
    public partial class ConnectionEditView : UserControl, IDialogView
    {
        public IDialogViewModel ViewModel
        {
            // The cast throws if DataContext was replaced by something that is not an
            // IDialogViewModel.
            get => (IDialogViewModel) DataContext;
            private set => DataContext = value;
        }

        public ConnectionEditView(ConnectionEditViewModel viewModel)
        {
            // This is set before InitializeComponent, so XAML bindings resolve against the view
            // model on load.
            ViewModel = viewModel;

            InitializeComponent();
        }
    }
}
