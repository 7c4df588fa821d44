using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Infrastructure;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Infrastructure.Configurations;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Infrastructure.Wpf.Navigation;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Visuals.Abouts;
using System.Diagnostics;
using System.Windows;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Visuals.Shells
{
    /// <summary>
    /// Drives the main window: it builds the title from application information and exposes
    /// commands to exit, open the log, open documentation and show the About dialog. Configuration
    /// supplies the log path and RegionManager opens dialogs, so both must be passed in and are
    /// kept for the commands to use later.
    /// </summary>
    public class ShellViewModel : ViewModelBase, IShellViewModel
    {
        private readonly Configuration configuration;
        private readonly RegionManager regionManager;

        private string title;
        public string Title
        {
            get => title;
            set => Set(() => Title, ref title, value);
        }

        public ShellViewModel(Configuration configuration, IApplicationInformation applicationInformation, RegionManager regionManager)
        {
            // Each dependency is checked up front, so a missing one fails here rather than later
            // when a command runs.
            Guard.ArgumentNotNull(configuration, nameof(configuration));
            Guard.ArgumentNotNull(applicationInformation, nameof(applicationInformation));
            Guard.ArgumentNotNull(regionManager, nameof(regionManager));

            this.configuration = configuration;
            this.regionManager = regionManager;

            // For example, a name of "Utility" and a release version of "2.1" give the title
            // "Utility 2.1".
            Title = applicationInformation.Name + " " + applicationInformation.VersionInfo.ReleaseVersion;

            ExitCommand = new RelayCommand(HandleExitCommand);
            ViewLogCommand = new RelayCommand(HandleViewLogCommand);
            OpenDocumentationCommand = new RelayCommand(HandleOpenDocumentationCommand);
            AboutCommand = new RelayCommand(HandleAboutCommand);
        }

        public RelayCommand ExitCommand { get; }
        public RelayCommand ViewLogCommand { get; }
        public RelayCommand OpenDocumentationCommand { get; }
        public RelayCommand AboutCommand { get; }

        private void HandleAboutCommand()
        {
            // Opens AboutView with no parameter and a callback that ignores whatever result the
            // dialog returns.
            regionManager.OpenDialog<AboutView>(null , _ => { });
        }

        private void HandleExitCommand()
        {
            // Ends the whole WPF application, not just this window.
            Application.Current.Shutdown();
        }

        private void HandleViewLogCommand()
        {
            // The path comes from configuration and is passed to Process.Start with the "open"
            // verb.
            Process.Start(new ProcessStartInfo(configuration.LogFilePath) { Verb = "open" });
        }

        private void HandleOpenDocumentationCommand()
        {
            // Hands the documentation address to Process.Start.
            Process.Start("https://support.example/support/solutions/articles/43000076030-in-arena-utility-iau-guide");
        }
    }
}
