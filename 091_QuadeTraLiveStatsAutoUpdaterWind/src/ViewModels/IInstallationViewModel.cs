using System;
using GalaSoft.MvvmLight.Command;
using QuadeTra.LiveStats.AutoUpdater.Windows.Runner.Model;

namespace QuadeTra.LiveStats.AutoUpdater.Windows.Runner.ViewModels
{
    /// <summary>
    /// What InstallationView shows and binds: the product, the current status and step, the
    /// download progress, the error, and the exit, relaunch and cancel commands.
    /// </summary>
    public interface IInstallationViewModel
    {
        string WindowTitle { get; }
        string FriendlyProductName { get; }
        string ApplicationDataFolderPath { get; }
        Version VersionNumber { get; }
        ProgressStatus Status { get; }
        ProgressStep Step { get; }
        bool IsRunning { get; }
        bool IsFinished { get; }
        bool IsFailed { get; }
        bool IsWaitingForOwnerToStop { get; }
        bool IsUninstallingExistingVersions { get; }
        bool IsDownloading { get; }
        bool IsInstalling { get; }
        bool IsPurgingUserData { get; }
        string UninstallingProductName { get; }
        int DownloadPercentage { get; }
        long BytesDownloaded { get; }
        long TotalBytesToDownload { get; }
        string ErrorMessage { get; }
        RelayCommand ExitApplicationCommand { get; }
        RelayCommand RelaunchOwningApplicationCommand { get; }
        RelayCommand CancelDownloadCommand { get; }

        void Start();
    }
}
