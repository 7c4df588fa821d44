/*
 * Reports the machine's power supply status by querying WMI Win32_Battery instances and mapping
 * each battery's status code to a PowerSupplyStatus. QueryStatus overrides the hook of
 * PowerSupplyStatusProviderBase, which is given the query interval. The extension methods read
 * each battery's status and charge. Any failure during the query becomes an unknown status instead
 * of an exception.
 */
using System;
using System.Management;
using QuadeTra.LiveStats.Utils.PowerManagement;

namespace QuadeTra.LiveStats.Utils.Windows.PowerManagement
{
    public class WinDesktopPowerSupplyStatusProvider : PowerSupplyStatusProviderBase
    {
        public WinDesktopPowerSupplyStatusProvider(TimeSpan queryInterval) : base(queryInterval)
        {
        }

        protected override PowerSupplyStatus QueryStatus()
        {
            try
            {
                var query = new ManagementObjectSearcher("Select * FROM Win32_Battery");

                var batteries = query.Get();

                // With no battery instance, StopStatusQuery is called and a fixed status of no
                // battery, AC power and 100 percent is returned.
                if (batteries.Count == 0)
                {
                    // Computer does not have a battery.
                    StopStatusQuery();

                    return new PowerSupplyStatus(false, PowerSource.Ac, 100);
                }

                // Holds a pending AC result from a Low, Critical or PartiallyCharged battery; a
                // later battery whose status returns directly takes precedence.
                PowerSupplyStatus result = null;

                foreach (ManagementBaseObject battery in batteries)
                {
                    BatteryStatus status = battery.GetBatteryStatus();
                    int batteryLife = battery.GetBatteryChargePercentage();

                    switch (status)
                    {
                        // Other is the only status reported as running on battery.
                        case BatteryStatus.Other:
                            return new PowerSupplyStatus(true, PowerSource.Battery, batteryLife);

                        case BatteryStatus.Low:
                        case BatteryStatus.Critical:
                        case BatteryStatus.PartiallyCharged:
                            // This case does not return, so the loop keeps checking further
                            // batteries; with two batteries, Low then Charging, the second one's
                            // status is returned.
                            result = new PowerSupplyStatus(true, PowerSource.Ac, batteryLife);
                            break;

                        case BatteryStatus.Unknown:
                        case BatteryStatus.FullyCharged:
                        case BatteryStatus.Charging:
                        case BatteryStatus.ChargingAndHigh:
                        case BatteryStatus.ChargingAndLow:
                        case BatteryStatus.ChargingAndCritical:
                            return new PowerSupplyStatus(true, PowerSource.Ac, batteryLife);
                    }
                }

                // Result is null when no battery had a handled status, for example when every code
                // was 10, giving no battery, Unknown and 0.
                return result ?? new PowerSupplyStatus(false, PowerSource.Unknown, 0);
            }
            catch (Exception)
            {
                // Any query or conversion failure yields the same unknown status rather than
                // propagating.
                return new PowerSupplyStatus(false, PowerSource.Unknown, 0);
            }
        }
    }
}
