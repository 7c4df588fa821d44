using System;
using System.Diagnostics;
using System.Windows;
using QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure;
using QuadeTra.LiveStats.Configuration.Environments;

namespace QuadeTra.LiveStats.Basketball.WinDesktop
{
    /// <summary>
    /// Moves the desktop to another environment: the running copy closes its windows, shuts its
    /// bootstrapper down and starts a new copy of the program with the environment switch, then
    /// exits.
    /// </summary>
    public static class EnvironmentSwitcher
    {
        private const string ChangeEnvironmentSwitch = "--ce";

        public static void SwitchEnvironment(EnvironmentType environmentType, Application application, BootstrapperBase bootstrapper)
        {
            if (bootstrapper.EnvironmentType == environmentType)
            {
                return;
            }

            // Worked out first, so an unknown value throws before anything is closed.
            var arguments = GetRelaunchArguments(environmentType);

            application.Dispatcher.Invoke(() =>
            {
                foreach (Window window in application.Windows)
                {
                    window.Close();
                }

                bootstrapper.Dispose();
            });

            Process.Start(System.Environment.ProcessPath, arguments);

            application.Dispatcher.Invoke(application.Shutdown);
        }

        /// <summary>
        /// The new copy gets the change-environment switch, so the single-instance check lets it
        /// start beside the closing one, and the switch of the environment to open.
        /// </summary>
        public static string GetRelaunchArguments(EnvironmentType environmentType)
        {
            switch (environmentType)
            {
                case EnvironmentType.Production:
                    return ChangeEnvironmentSwitch + " --prod";
                case EnvironmentType.Uat:
                    return ChangeEnvironmentSwitch + " --uat";
                case EnvironmentType.Test:
                    return ChangeEnvironmentSwitch + " --test";
                default:
                    throw new ArgumentOutOfRangeException(nameof(environmentType), environmentType, null);
            }
        }
    }
}
