/*
 * Gives the shell window a fixed title and four commands that do nothing, so its menu and header
 * can be bound without the real services.
 */
using GalaSoft.MvvmLight.Command;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Visuals.Shells
{
    public class DesignTimeShellViewModel : IShellViewModel
    {
        public string Title { get; set; } = "ALTAVAN LiveStats In-Arena Utility - v1.0.0.0";

        public RelayCommand ExitCommand { get; } = new RelayCommand(() => { });
        public RelayCommand ViewLogCommand { get; } = new RelayCommand(() => { });
        public RelayCommand OpenDocumentationCommand { get; } = new RelayCommand(() => { });
        public RelayCommand AboutCommand { get; } = new RelayCommand(() => { });
    }
}
