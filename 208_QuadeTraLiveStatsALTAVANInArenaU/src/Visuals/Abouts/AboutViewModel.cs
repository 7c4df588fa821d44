/*
 * Reads the name and full version once, at construction, from the application information. The
 * close command raises OnClosed with null as its argument.
 */
using System;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Infrastructure;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Infrastructure.Wpf.Navigation;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Visuals.Abouts
{
    /// <summary>
    /// The about dialog: the application's name and version.
    /// </summary>
    public class AboutViewModel : ViewModelBase, IDialogViewModel
    {
        public event Action<object> OnClosed;

        public AboutViewModel(IApplicationInformation applicationInformation)
        {
            Name = applicationInformation.Name;
            Version = applicationInformation.VersionInfo.FullVersion;
            // If OnClosed has no subscribers, the null-conditional invoke makes closing do
            // nothing.
            CloseCommand = new RelayCommand(() => OnClosed?.Invoke(null));
        }

        public string Name { get; }

        public string Version { get; }

        public RelayCommand CloseCommand { get; }

        /// <summary>
        /// Nothing is loaded when the dialog opens, and the parameter is ignored.
        /// </summary>
        public void OnOpened(object parameter)
        {
        }
    }
}
