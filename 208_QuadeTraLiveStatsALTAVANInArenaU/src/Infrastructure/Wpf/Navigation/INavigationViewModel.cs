namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Infrastructure.Wpf.Navigation
{
    /// <summary>
    /// A page view model: told when RegionManager shows it and when it is replaced.
    /// </summary>
    public interface INavigationViewModel
    {
        void OnNavigatedTo(object parameter);

        void OnNavigatedFrom(object parameter);
    }
}
