/*
 * Supplies fixed sample values so the installation window can be laid out in the XAML designer.
 * Status is Running and Step is UninstallingExistingVersions, so the designer shows the uninstall
 * stage. Start does nothing and all three commands are null, so nothing can run from this class.
 */
using System;
using GalaSoft.MvvmLight.Command;
using QuadeTra.LiveStats.AutoUpdater.Windows.Runner.Model;
using QuadeTra.LiveStats.AutoUpdater.Windows.Runner.ViewModels;

namespace QuadeTra.LiveStats.AutoUpdater.Windows.Runner.ViewModels.Design
{
    internal class DesignTimeInstallationViewModel : IInstallationViewModel
    {
        public string WindowTitle => "Product Name Updater";
        public string FriendlyProductName => "Product Name";
        public string ApplicationDataFolderPath => @"C:\ProgramData\QuadeTra\Altavel.LiveStats\Data";
        public Version VersionNumber => new Version(1, 5, 34);
        public ProgressStatus Status => ProgressStatus.Running;
        public ProgressStep Step => ProgressStep.UninstallingExistingVersions;
        /// <summary>
        /// The derived flags use the same rules as InstallationViewModel, so only Status and Step
        /// need changing to preview another state.
        /// </summary>
        public bool IsRunning => Status == ProgressStatus.Running;
        public bool IsFinished => Status == ProgressStatus.Finished;
        public bool IsFailed => Status == ProgressStatus.Failed;

        public bool IsWaitingForOwnerToStop => Step == ProgressStep.WaitingForOwnerToStop;
        public bool IsUninstallingExistingVersions => Step == ProgressStep.UninstallingExistingVersions;
        public bool IsDownloading => Step == ProgressStep.Downloading;
        public bool IsInstalling => Step == ProgressStep.Installing;
        public bool IsPurgingUserData => Step == ProgressStep.CleaningUpData;

        public string UninstallingProductName => "ALTAVEL LiveStats 1.0.2851.0";
        public int DownloadPercentage => 58;
        public long BytesDownloaded => 85886080;
        /// <summary>
        /// This gives 85886080 / 3 = 28628693 by integer division.
        /// </summary>
        public long TotalBytesToDownload => BytesDownloaded / 3;
        public string ErrorMessage =>
            "Lorem ipsum dolor sit amet, cum justo idque an, quo fuisset consequat ne. Ea dico probatus vim, quo eius tollit verear ex. Ridens appetere delicata ex pro, facete alienum denique eu sed, omnesque appetere dignissim ut usu. Ponderum incorrupte ei vim. At legere principes intellegebat mea, viderer postulant ex pro.";

        public void Start()
        {
        }

        /// <summary>
        /// Null commands leave the bound buttons without an action in the designer.
        /// </summary>
        public RelayCommand ExitApplicationCommand => null;
        public RelayCommand RelaunchOwningApplicationCommand => null;
        public RelayCommand CancelDownloadCommand => null;
    }



}
