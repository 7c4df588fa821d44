/*
 * View model for one sport's status screen. OnNavigatedTo takes a SportType, gets that sport's
 * aggregator from the factory and subscribes to its feed client and publishing service events. It
 * then copies their current state and fills in the feed address and port from the stored input
 * connections. Start and Stop drive the aggregator's feed client and publishing service, while the
 * other two commands navigate through RegionManager. Feed failures go to the shared
 * ApplicationErrorStatusTracker. OnNavigatedFrom removes the handlers, and every command that uses
 * sportAggregator depends on OnNavigatedTo having run first.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Feed;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Helpers;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.InputConnections;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Publishing;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Infrastructure;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Infrastructure.Wpf.Navigation;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Visuals.Connections;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Visuals.SportsSelections;
using System;
using System.Linq;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Visuals.Statuses
{
    public class StatusViewModel : ViewModelBase, IStatusViewModel
    {
        private readonly RegionManager regionManager;
        private readonly InputConnectionRepository inputConnectionRepository;
        private readonly InputConnectionService inputConnectionService;
        private readonly ApplicationErrorStatusTracker applicationErrorStatusTracker;
        private readonly MultiSportAggregatorFactory aggregatorFactory;
        private string sportDisplayName;
        /// <summary>
        /// Null until OnNavigatedTo sets it, and the Start, Stop and Configure handlers use it
        /// directly.
        /// </summary>
        private ISportAggregator sportAggregator;
        private string feedAddress;
        private bool isRunning;
        private FeedClientStatus feedStatus;
        private string sportName;
        private int feedPort;
        private int runningPublishers;
        private int failingPublishers;
        private int disabledPublishers;

        public RelayCommand ConfigureConnectionsCommand { get; }
        public RelayCommand StartCommand { get; }
        public RelayCommand StopCommand { get; }
        public RelayCommand CloseCommand { get; }

        public string SportDisplayName
        {
            get { return sportDisplayName; }
            // MvvmLight's Set raises PropertyChanged only when the new value differs from the old
            // one.
            set { Set(() => SportDisplayName, ref sportDisplayName, value); }
        }

        public bool IsRunning
        {
            get { return isRunning; }
            set { Set(() => IsRunning, ref isRunning, value); }
        }

        public FeedClientStatus FeedStatus
        {
            get { return feedStatus; }
            set { Set(() => FeedStatus, ref feedStatus, value); }
        }

        public string FeedAddress
        {
            get { return feedAddress; }
            set { Set(() => FeedAddress, ref feedAddress, value); }
        }

        public int FeedPort
        {
            get { return feedPort; }
            set { Set(() => FeedPort, ref feedPort, value); }
        }

        public int RunningPublishers
        {
            get { return runningPublishers; }
            set { Set(() => RunningPublishers, ref runningPublishers, value); }
        }

        public int FailingPublishers
        {
            get { return failingPublishers; }
            set { Set(() => FailingPublishers, ref failingPublishers, value); }
        }

        public int DisabledPublishers
        {
            get { return disabledPublishers; }
            set { Set(() => DisabledPublishers, ref disabledPublishers, value); }
        }

        public string SportName
        {
            get { return sportName; }
            set { Set(() => SportName, ref sportName, value); }
        }

        public StatusViewModel(RegionManager regionManager, InputConnectionRepository inputConnectionRepository,
            InputConnectionService inputConnectionService, ApplicationErrorStatusTracker applicationErrorStatusTracker, MultiSportAggregatorFactory aggregatorFactory)
        {
            Guard.ArgumentNotNull(regionManager, nameof(regionManager));
            Guard.ArgumentNotNull(inputConnectionRepository, nameof(inputConnectionRepository));
            Guard.ArgumentNotNull(inputConnectionService, nameof(inputConnectionService));
            Guard.ArgumentNotNull(applicationErrorStatusTracker, nameof(applicationErrorStatusTracker));

            this.inputConnectionRepository = inputConnectionRepository;
            this.inputConnectionService = inputConnectionService;
            this.regionManager = regionManager;
            this.applicationErrorStatusTracker = applicationErrorStatusTracker;
            this.aggregatorFactory = aggregatorFactory;

            // No canExecute is given, so all four commands stay enabled.
            ConfigureConnectionsCommand = new RelayCommand(HandleConfigureCommand);
            StartCommand = new RelayCommand(HandleStartCommand);
            StopCommand = new RelayCommand(HandleStopCommand);
            CloseCommand = new RelayCommand(HandleCloseCommand);
        }

        private void HandleStartCommand()
        {
            // A blank or whitespace-only address makes Start do nothing, with no message.
            if (string.IsNullOrWhiteSpace(FeedAddress))
            {
                return;
            }

            // The entered address and port are passed to the input connection service first, and
            // only then are the feed client and the publishing service started for this sport.
            inputConnectionService.CreateInputConnection(sportAggregator.SportType, FeedAddress, FeedPort);
            sportAggregator.FeedClient.Start();
            sportAggregator.PublishingService.Start(sportAggregator.SportType);
        }

        private void HandleStopCommand()
        {
            // Stop halts the feed and the publishers, but leaves the input connection as it is.
            sportAggregator.FeedClient.Stop();
            sportAggregator.PublishingService.Stop();
        }

        private void HandleConfigureCommand()
        {
            // The sport type is passed as the navigation parameter for ConnectionsView.
            regionManager.NavigateTo<ConnectionsView>(sportAggregator.SportType);
        }

        private void HandleCloseCommand()
        {
            regionManager.NavigateTo<SportsSelectionView>();
        }

        #region Overrides of INavigationViewModel

        public void OnNavigatedTo(object parameter)
        {
            // The parameter must be a SportType, and anything else makes this cast throw.
            var sportType = (SportType)parameter;

            SportDisplayName = sportType.GetDisplayName().ToUpper();

            sportAggregator = aggregatorFactory.GetOrCreate(sportType);

            // These subscriptions are undone in OnNavigatedFrom, so repeated visits do not pile up
            // handlers on the aggregator.
            sportAggregator.FeedClient.StatusChanged += HandleFeedClientStatusChanged;
            sportAggregator.PublishingService.StatusChanged += HandlePublishingServiceStatusChanged;

            sportAggregator.PublishingService.SetSportType(sportAggregator.SportType);

            // The events report only later changes, so the current status and counts are copied
            // here.
            FeedStatus = sportAggregator.FeedClient.Status;
            // Any status other than Stopped counts as running, Failed included.
            IsRunning = FeedStatus != FeedClientStatus.Stopped;

            RunningPublishers = sportAggregator.PublishingService.RunningCount;
            DisabledPublishers = sportAggregator.PublishingService.DisabledCount;
            FailingPublishers = sportAggregator.PublishingService.FailedCount;

            var connections = inputConnectionRepository.GetConnections(sportAggregator.SportType);

            // The selected connection is preferred, otherwise the first one is used. For example,
            // with A (not selected) and B (selected), B is chosen.
            var connection = connections.FirstOrDefault(x => x.IsSelected) ?? connections.FirstOrDefault();

            if (connection != null)
            {
                FeedAddress = connection.IpAddress;
                FeedPort = connection.Port;
            }
            else
            {
                // With no stored connection for this sport, the fields default to localhost:7677.
                FeedAddress = "localhost";
                FeedPort = 7677;
            }
        }

        /// <summary>
        /// Only the displayed counts change here, and publisher errors reach the tracker through
        /// App's own subscription.
        /// </summary>
        private void HandlePublishingServiceStatusChanged(object sender, PublishingServiceStatusChangedArgs args)
        {
            RunningPublishers = args.Running;
            FailingPublishers = args.Failing;
            DisabledPublishers = args.Disabled;
        }

        private void HandleFeedClientStatusChanged(object sender, FeedClientStatus status)
        {
            FeedStatus = status;
            IsRunning = FeedStatus != FeedClientStatus.Stopped;

            // Only FeedClientStatus.Failed sets the feed error flag, and any other status clears
            // it.
            applicationErrorStatusTracker.UpdateFeedStatus(FeedStatus == FeedClientStatus.Failed);
        }

        public void OnNavigatedFrom(object parameter)
        {
            sportAggregator.FeedClient.StatusChanged -= HandleFeedClientStatusChanged;
            sportAggregator.PublishingService.StatusChanged -= HandlePublishingServiceStatusChanged;
        }

        #endregion Overrides of INavigationViewModel
    }
}
