using System.Collections.Generic;
using GalaSoft.MvvmLight.Command;

namespace QuadeTra.LiveStats.AutoUpdater.Windows.Runner.ViewModels
{
    /// <summary>
    /// What InvalidArgumentsSuppliedView shows: the arguments received and the usage help.
    /// </summary>
    public interface IInvalidArgumentsViewModel
    {
        IEnumerable<string> Arguments { get; }
        string UsageHelp { get; }
        RelayCommand ExitApplicationCommand { get; }
    }
}
