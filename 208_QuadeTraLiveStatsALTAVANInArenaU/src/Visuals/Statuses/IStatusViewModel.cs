using GalaSoft.MvvmLight.Command;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Feed;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Infrastructure.Wpf.Navigation;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Visuals.Statuses
{
    /// <summary>
    /// What the status page binds to: the feed address and state, the publisher counts and the
    /// start, stop, configure and close commands.
    /// </summary>
    public interface IStatusViewModel : INavigationViewModel
    {
        bool IsRunning { get; }
        string SportDisplayName { get; set; }
        string FeedAddress { get; set; }
        int FeedPort { get; set; }
        FeedClientStatus FeedStatus { get; set; }
        int RunningPublishers { get; set; }
        int FailingPublishers { get; set; }
        int DisabledPublishers { get; set; }
        RelayCommand StartCommand { get; }
        RelayCommand StopCommand { get; }
        RelayCommand ConfigureConnectionsCommand { get; }
        RelayCommand CloseCommand { get; }
    }
}
