using GalaSoft.MvvmLight.Command;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Feed;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Infrastructure.Wpf.Navigation;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Visuals.Statuses
{
    public class DesignTimeStatusViewModel : IStatusViewModel
    {
        #region Overrides of INavigationViewModel

        public bool IsRunning => true;

        #endregion Overrides of INavigationViewModel

        public string SportDisplayName { get; set; } = "Basketball";
        public string FeedAddress { get; set; } = "127.0.0.1";
        public int FeedPort { get; set; } = 1234;
        /// <summary>
        /// Left at the enum's default value because no initializer is given.
        /// </summary>
        public FeedClientStatus FeedStatus { get; set; }
        public int RunningPublishers { get; set; } = 3;
        public int FailingPublishers { get; set; } = 2;
        public int DisabledPublishers { get; set; } = 1;

        /// <summary>
        /// Each command is created with canExecute false, so its button appears disabled and does
        /// nothing.
        /// </summary>
        public RelayCommand StartCommand { get; } = new RelayCommand(() => { }, false);
        public RelayCommand StopCommand { get; } = new RelayCommand(() => { }, false);
        public RelayCommand ConfigureConnectionsCommand { get; } = new RelayCommand(() => { }, false);
        public RelayCommand CloseCommand { get; } = new RelayCommand(() => { }, false);

        #region Overrides of INavigationViewModel

        /// <summary>
        /// The data is fixed, so there is nothing to load or release on navigation.
        /// </summary>
        public void OnNavigatedTo(object parameter)
        {
            //intentionally left blank.
        }

        public void OnNavigatedFrom(object parameter)
        {
            //intentionally left blank.
        }

        #endregion Overrides of INavigationViewModel
    }
}
