using System;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Infrastructure.Wpf.Navigation
{
    /// <summary>
    /// A dialog view model: OnOpened gets the parameter; raising OnClosed closes the dialog and
    /// hands its result to the caller of OpenDialog.
    /// </summary>
    public interface IDialogViewModel
    {
        event Action<object> OnClosed;

        void OnOpened(object parameter);
    }
}
