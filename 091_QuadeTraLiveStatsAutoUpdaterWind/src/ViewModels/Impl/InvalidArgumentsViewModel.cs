/*
 * Holds the rejected raw arguments and the usage text for the invalid-arguments window. Its one
 * command shuts the application down, and no update work runs on this path.
 */
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.Windows;

namespace QuadeTra.LiveStats.AutoUpdater.Windows.Runner.ViewModels.Impl
{
    public class InvalidArgumentsViewModel : IInvalidArgumentsViewModel
    {
        public IEnumerable<string> Arguments { get; }
        public string UsageHelp { get; }
        public RelayCommand ExitApplicationCommand { get; }

        public InvalidArgumentsViewModel(IEnumerable<string> arguments, string usageHelp)
        {
            Arguments = arguments;
            UsageHelp = usageHelp;
            ExitApplicationCommand = new RelayCommand(ExitApplication);
        }

        private static void ExitApplication()
        {
            Application.Current.Shutdown();
        }
    }
}
