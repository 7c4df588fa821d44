namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Infrastructure.Wpf.Navigation
{
    /// <summary>
    /// A view shown in a modal dialog window.
    /// </summary>
    public interface IDialogView
    {
        IDialogViewModel ViewModel { get; }
    }
}
