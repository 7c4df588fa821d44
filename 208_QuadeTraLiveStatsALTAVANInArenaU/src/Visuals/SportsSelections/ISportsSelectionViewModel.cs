using GalaSoft.MvvmLight.Command;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Visuals.SportsSelections
{
    /// <summary>
    /// What the sport selection page binds to.
    /// </summary>
    public interface ISportsSelectionViewModel
    {
        RelayCommand<SportType> SelectSportCommand { get; }
    }
}
