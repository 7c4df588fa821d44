using System;
using System.Windows;
using System.Windows.Controls;
using Autofac;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Infrastructure.Wpf.Navigation
{
    /// <summary>
    /// Shows pages in the main window's "MainRegion" content control and opens dialogs in modal
    /// windows. Views are resolved from the container, so each navigation gets a new view.
    /// </summary>
    public class RegionManager
    {
        public const string MainRegionName = "MainRegion";

        private readonly ILifetimeScope scope;
        private INavigationView currentView;

        public RegionManager(ILifetimeScope scope)
        {
            this.scope = scope;
        }

        public void NavigateTo<TView>() where TView : INavigationView
        {
            NavigateTo<TView>(null);
        }

        /// <summary>
        /// The page shown so far is told first, with the same parameter; then the new page is
        /// shown and told.
        /// </summary>
        public void NavigateTo<TView>(object parameter) where TView : INavigationView
        {
            var region = (ContentControl)Application.Current.MainWindow.FindName(MainRegionName);

            currentView?.ViewModel.OnNavigatedFrom(parameter);

            var view = scope.Resolve<TView>();
            currentView = view;
            region.Content = view;
            view.ViewModel.OnNavigatedTo(parameter);
        }

        /// <summary>
        /// Blocks until the dialog closes. onClosed gets the result the view model raised OnClosed
        /// with; a window closed by its own close button calls nothing.
        /// </summary>
        public void OpenDialog<TView>(object parameter, Action<object> onClosed) where TView : IDialogView
        {
            var view = scope.Resolve<TView>();
            var window = new Window
            {
                Content = view,
                Owner = Application.Current.MainWindow,
                SizeToContent = SizeToContent.WidthAndHeight,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                ResizeMode = ResizeMode.NoResize,
            };
            var closedByViewModel = false;
            object result = null;

            view.ViewModel.OnClosed += parameterOnClose =>
            {
                closedByViewModel = true;
                result = parameterOnClose;
                window.Close();
            };
            view.ViewModel.OnOpened(parameter);
            window.ShowDialog();

            if (closedByViewModel)
                onClosed?.Invoke(result);
        }
    }
}
