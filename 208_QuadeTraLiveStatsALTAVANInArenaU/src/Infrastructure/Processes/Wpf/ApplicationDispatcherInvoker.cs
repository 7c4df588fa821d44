using System;
using System.Windows;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Infrastructure.Processes.Wpf
{
    /// <summary>
    /// Runs the arguments handler on the WPF application's dispatcher.
    /// </summary>
    public class ApplicationDispatcherInvoker : IArgumentsHandlerInvoker
    {
        public void Invoke(Action action)
        {
            Application.Current?.Dispatcher.BeginInvoke(action);
        }
    }
}
