/*
 * Holds the text of an error dialog and reports when the user closes it. The dialog code calls
 * OnOpened with an ErrorDetails to fill the source and message. The close command raises OnClosed
 * for whoever listens.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Infrastructure.Wpf.Navigation;
using System;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Visuals.Errors
{
    public class ErrorViewModel : ViewModelBase, IErrorViewModel, IDialogViewModel
    {
        private string errorSource;
        private string errorMessage;
       
        public event Action<object> OnClosed;
       

        public RelayCommand CloseCommand { get; }

        public string ErrorMessage
        {
            get => errorMessage;
            // Set raises PropertyChanged only when the new value differs from the stored one, so
            // the bound view refreshes on real changes.
            set => Set(() => ErrorMessage, ref errorMessage, value);
        }
       
        public string ErrorSource
        {
            get => errorSource;
            set => Set(() => ErrorSource, ref errorSource, value);
        }

        public ErrorViewModel()
        {
            CloseCommand = new RelayCommand(HandleCloseCommand);
        }

        private void HandleCloseCommand()
        {
            // Raises the event with no result; when nothing is subscribed the call does nothing.
            OnClosed?.Invoke(null);
        }

        public void OnOpened(object parameter)
        {
            // A non-null parameter of any other type throws InvalidCastException here; a null
            // parameter leaves the previous source and message shown.
            ErrorDetails errorDetails = (ErrorDetails)parameter;
            if (errorDetails != null)
            {
                ErrorSource = errorDetails.Location;
                ErrorMessage = errorDetails.ErrorMessage;
            }
        }
    }

    /// <summary>
    /// Carries an error's location and message into the dialog as its open parameter.
    /// </summary>
    public class ErrorDetails
    {
        public string Location { get; set; }

        public string ErrorMessage { get; set; }

        public ErrorDetails(string location, string errorMessage)
        {
            Location = location;
            ErrorMessage = errorMessage;
        }
    }
}
