/*
 * Supplies fixed sample error text and a close command that does nothing, giving the error view
 * bindable data without a running application.
 */
using GalaSoft.MvvmLight.Command;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Visuals.Errors
{
    public class DesignTimeErrorViewModel : IErrorViewModel
    {
        public string ErrorSource { get; } = "c:\\wrong\\path\\game.xml";
        public string ErrorMessage { get; } = "Could not find a part of the path 'c:\\wrong\\path\\game.xml'";

        public RelayCommand CloseCommand { get; } = new RelayCommand(() => { });
    }
}
