namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Infrastructure.Wpf.Navigation
{
    /// <summary>
    /// A page shown in the shell's main region.
    /// </summary>
    public interface INavigationView
    {
        INavigationViewModel ViewModel { get; }
    }
}
