using System;
using System.Runtime.InteropServices;
using QuadeTra.LiveStats.Configuration.System;
using QuadeTra.LiveStats.Utils.PowerManagement;
using QuadeTra.LiveStats.Utils.Windows.PowerManagement;

namespace QuadeTra.LiveStats.Utils.CrossPlatform.PowerManagement
{
    /// <summary>
    /// Creates the power supply status provider of the current operating system. Only Windows has one;
    /// elsewhere the program goes on without power status (159's empty provider).
    /// </summary>
    public sealed class PowerSupplyStatusProviderFactory
    {
        public IPowerSupplyStatusProvider CreateForCurrentOperatingSystem(TimeSpan queryInterval)
        {
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                return new WinDesktopPowerSupplyStatusProvider(queryInterval);
            }

            return new EmptyPowerSupplyStatusProvider();
        }
    }
}
