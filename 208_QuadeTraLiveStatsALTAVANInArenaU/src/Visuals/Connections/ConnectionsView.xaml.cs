/*
 * Hosts the connections screen as a navigation view, taking its view model through the constructor
 * and exposing it as the control's DataContext so XAML bindings and the navigation code share one
 * object.
 */
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Infrastructure.Wpf.Navigation;
using System.Windows;
using System.Windows.Controls;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Visuals.Connections
{
    public partial class ConnectionsView : UserControl, INavigationView
    {   
        public INavigationViewModel ViewModel
        {
            get => (INavigationViewModel)DataContext;
            private set => DataContext = value;
        }

        public ConnectionsView(ConnectionsViewModel viewModel)
        {
            // The view model is assigned before InitializeComponent, so bindings in the XAML
            // resolve against it when they are first created.
            ViewModel = viewModel;

            InitializeComponent();
        }
    }
}
