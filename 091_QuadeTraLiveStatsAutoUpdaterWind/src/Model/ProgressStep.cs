/*
 * Stages of an update run; the view model exposes one flag for each stage.
 */
namespace QuadeTra.LiveStats.AutoUpdater.Windows.Runner.Model
{
    public enum ProgressStep
    {
        WaitingForOwnerToStop,
        UninstallingExistingVersions,
        Downloading,
        Installing,
        CleaningUpData,
    }
}
