/*
 * Lets the user pick a sport and then moves to the status screen. The ice hockey button state is
 * read once from the app configuration when the view model is built.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Infrastructure.Wpf.Navigation;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Visuals.Statuses;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Visuals.SportsSelections
{
    public class SportsSelectionViewModel : ViewModelBase, ISportsSelectionViewModel, INavigationViewModel
    {
        private readonly RegionManager regionManager;

        public bool IsIceHockeyButtonEnabled { get; }

        public SportsSelectionViewModel(RegionManager regionManager)
        {
            Guard.ArgumentNotNull(regionManager, nameof(regionManager));
            
            this.regionManager = regionManager;

            // Read only at construction, so a later configuration change does not re-enable or
            // disable the button.
            IsIceHockeyButtonEnabled = !App.Configuration.IsIceHockeyDisabled;

            SelectSportCommand = new RelayCommand<SportType>(HandleSelectSport);
        }

        public RelayCommand<SportType> SelectSportCommand { get; }

        private void HandleSelectSport(SportType sportType)
        {
            // The choice is stored on the static App before navigating, so StatusView can read it;
            // it also arrives as the navigation parameter.
            App.SelectedSportType = sportType;
            regionManager.NavigateTo<StatusView>(sportType);
        }

        /// <summary>
        /// This screen has no state to load or release, so both navigation hooks are left empty.
        /// </summary>
        public void OnNavigatedTo(object parameter)
        {

        }

        public void OnNavigatedFrom(object parameter)
        {

        }
    }
}
