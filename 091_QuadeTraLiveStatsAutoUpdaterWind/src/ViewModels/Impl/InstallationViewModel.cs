/*
 * Drives the installation window. It exposes display values taken from InstallationOptions,
 * mirrors the processor's StatusUpdated events into bindable properties, and offers exit, relaunch
 * and cancel commands. The constructor subscribes to StatusUpdated. Start then runs the processor
 * with a token from this view model's CancellationTokenSource, and CancelDownload cancels that
 * source. Events are moved onto the UI thread through DispatcherHelper, which App initializes
 * before Start. A ShutdownRequested status closes the application.
 */
using System;
using System.Linq.Expressions;
using System.Threading;
using System.Windows;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Threading;
using QuadeTra.LiveStats.AutoUpdater.Windows.Runner.Model;
using QuadeTra.LiveStats.AutoUpdater.Windows.Runner.Service;

namespace QuadeTra.LiveStats.AutoUpdater.Windows.Runner.ViewModels.Impl
{
    public class InstallationViewModel : ViewModelBase, IInstallationViewModel
    {
        public string FriendlyProductName { get; }
        public Version VersionNumber { get; }
        public string ApplicationDataFolderPath { get; }
        public RelayCommand ExitApplicationCommand { get; }
        public RelayCommand RelaunchOwningApplicationCommand { get; }
        public RelayCommand CancelDownloadCommand { get; }
        public string WindowTitle { get; }

        private ProgressStatus status;
        public ProgressStatus Status
        {
            get => status;
            // IsRunning, IsFinished and IsFailed have no backing fields, so their change
            // notifications are raised here. A new flag based on Status must be added to this
            // list, or bindings to it will not refresh.
            private set
            {
                status = value;
                RaisePropertyChanged(() => Status);
                RaisePropertyChanged(() => IsRunning);
                RaisePropertyChanged(() => IsFinished);
                RaisePropertyChanged(() => IsFailed);
            }
        }

        private ProgressStep step;
        public ProgressStep Step
        {
            get => step;
            // The same rule applies to the five stage flags: each flag based on Step must be
            // notified here.
            private set
            {
                step = value;
                RaisePropertyChanged(() => Step);
                RaisePropertyChanged(() => IsWaitingForOwnerToStop);
                RaisePropertyChanged(() => IsUninstallingExistingVersions);
                RaisePropertyChanged(() => IsDownloading);
                RaisePropertyChanged(() => IsInstalling);
                RaisePropertyChanged(() => IsPurgingUserData);
            }
        }

        public bool IsRunning => Status == ProgressStatus.Running;
        public bool IsFinished => Status == ProgressStatus.Finished;
        public bool IsFailed => Status == ProgressStatus.Failed;

        public bool IsWaitingForOwnerToStop => Step == ProgressStep.WaitingForOwnerToStop;
        public bool IsUninstallingExistingVersions => Step == ProgressStep.UninstallingExistingVersions;
        public bool IsDownloading => Step == ProgressStep.Downloading;
        public bool IsInstalling => Step == ProgressStep.Installing;
        public bool IsPurgingUserData => Step == ProgressStep.CleaningUpData;

        private string uninstallingProductName;
        public string UninstallingProductName
        {
            get => uninstallingProductName;
            private set
            {
                uninstallingProductName = value;
                RaisePropertyChanged(() => UninstallingProductName);
            }
        }

        private int downloadPercentage;
        public int DownloadPercentage
        {
            get => downloadPercentage;
            private set
            {
                downloadPercentage = value;
                RaisePropertyChanged(() => DownloadPercentage);
            }
        }

        private long bytesDownloaded;
        public long BytesDownloaded
        {
            get => bytesDownloaded;
            private set
            {
                bytesDownloaded = value;
                RaisePropertyChanged(() => BytesDownloaded);
            }
        }

        private long totalBytesToDownload;
        public long TotalBytesToDownload
        {
            get => totalBytesToDownload;
            private set
            {
                totalBytesToDownload = value;
                RaisePropertyChanged(() => TotalBytesToDownload);
            }
        }

        private string errorMessage;
        public string ErrorMessage
        {
            get => errorMessage;
            private set
            {
                errorMessage = value;
                RaisePropertyChanged(() => ErrorMessage);
            }
        }

        private readonly InstallationOptions installationOptions;
        private readonly IInstallationProcessor installationProcessor;
        private readonly IOwningApplicationLauncher applicationLauncher;
        /// <summary>
        /// There is one source for the life of the view model. Once cancelled it stays cancelled,
        /// and its token is the one handed to RunAsync.
        /// </summary>
        private readonly CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();

        public InstallationViewModel(InstallationOptions installationOptions, IInstallationProcessor installationProcessor, IOwningApplicationLauncher applicationLauncher)
        {
            this.installationOptions = installationOptions;
            this.installationProcessor = installationProcessor;
            this.applicationLauncher = applicationLauncher;

            // A display name of "ALTAVEL LiveStats" gives the title "ALTAVEL LiveStats Updater".
            WindowTitle = $"{installationOptions.ProductDisplayName} Updater";
            FriendlyProductName = installationOptions.ProductDisplayName;
            ApplicationDataFolderPath = installationOptions.ApplicationDataFolder;
            // The version shown is the target version, not the installed one.
            VersionNumber = installationOptions.UpdatingToVersion;
            ExitApplicationCommand = new RelayCommand(ExitApplication);
            RelaunchOwningApplicationCommand = new RelayCommand(RelaunchOwningApplication);
            CancelDownloadCommand = new RelayCommand(CancelDownload);

            // The subscription is made in the constructor, before Start can run, so no update from
            // the run is missed.
            installationProcessor.StatusUpdated += StatusUpdated;
        }

        private void CancelDownload()
        {
            // The token is signalled, then the application shuts down at once without waiting for
            // the processor to observe the cancellation.
            cancellationTokenSource.Cancel();
            ExitApplication();
        }

        private void RelaunchOwningApplication()
        {
            // The owning application is launched before this one shuts down.
            applicationLauncher.Launch(installationOptions.ApplicationExePath);
            ExitApplication();
        }

        private static void ExitApplication()
        {
            // Application.Current.Shutdown must be called on the UI thread. The commands run
            // there, and StatusUpdated reaches this call inside the dispatcher callback.
            Application.Current.Shutdown();
        }

        private void StatusUpdated(object sender, StatusUpdateEventArgs e)
        {
            // CheckBeginInvokeOnUI runs the lambda directly when already on the UI thread and
            // otherwise queues it on the dispatcher.
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                // Every field is overwritten on each event, so a processor must send a full
                // snapshot. For example, an event with a null Error clears the previous error
                // message.
                Status = e.Status;
                Step = e.Step;
                ErrorMessage = e.Error?.Message;
                DownloadPercentage = e.DownloadPercent;
                BytesDownloaded = e.BytesDownloaded;
                TotalBytesToDownload = e.TotalBytesToDownload;
                UninstallingProductName = e.UninstallingProductName;

                // The state is copied before exiting, so the final status is applied before
                // shutdown.
                if (e.Status == ProgressStatus.ShutdownRequested)
                {
                    ExitApplication();
                }
            });
        }

        public void Start()
        {
            // The call's result is not kept; progress reaches the window only through
            // StatusUpdated.
            installationProcessor.RunAsync(cancellationTokenSource.Token);
        }
    }
}
