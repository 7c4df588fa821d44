/*
 * Gives the designer a sport selection command that does nothing and is disabled, because its
 * canExecute is false.
 */
using GalaSoft.MvvmLight.Command;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Visuals.SportsSelections
{
    public class DesignTimeSportsSelectionViewModel : ISportsSelectionViewModel
    {
        public RelayCommand<SportType> SelectSportCommand { get; } = new RelayCommand<SportType>(_ => { }, false);
    }
}
