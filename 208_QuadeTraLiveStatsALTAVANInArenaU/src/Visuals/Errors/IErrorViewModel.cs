using GalaSoft.MvvmLight.Command;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Visuals.Errors
{
    /// <summary>
    /// What the error dialog binds to.
    /// </summary>
    public interface IErrorViewModel
    {
        string ErrorSource { get; }
        string ErrorMessage { get; }
        RelayCommand CloseCommand { get; }
    }
}
