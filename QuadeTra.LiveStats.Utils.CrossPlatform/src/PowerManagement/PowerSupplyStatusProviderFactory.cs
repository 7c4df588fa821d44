using System;
using System.Runtime.InteropServices;
using QuadeTra.LiveStats.Utils.PowerManagement;
using QuadeTra.LiveStats.Utils.Windows.PowerManagement;

namespace QuadeTra.LiveStats.Utils.CrossPlatform.PowerManagement
{
    /// <summary>
    /// Creates the power supply status provider of the current operating system. Only Windows has one;
    /// elsewhere NotImplementedException tells the caller to go on without power status.
    /// </summary>
    public sealed class PowerSupplyStatusProviderFactory
    {
        public IPowerSupplyStatusProvider CreateForCurrentOperatingSystem(TimeSpan queryInterval)
        {
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                return new WinDesktopPowerSupplyStatusProvider(queryInterval);
            }

            throw new NotImplementedException($"No power supply status provider for {RuntimeInformation.OSDescription}.");
        }
    }
}
