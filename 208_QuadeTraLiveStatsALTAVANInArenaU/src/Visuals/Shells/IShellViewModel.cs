using GalaSoft.MvvmLight.Command;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Visuals.Shells
{
    /// <summary>
    /// What the shell window binds to: its title and the menu commands.
    /// </summary>
    public interface IShellViewModel
    {
        string Title { get; set; }
        RelayCommand ExitCommand { get; }
        RelayCommand ViewLogCommand { get; }
        RelayCommand OpenDocumentationCommand { get; }
        RelayCommand AboutCommand { get; }
    }
}
