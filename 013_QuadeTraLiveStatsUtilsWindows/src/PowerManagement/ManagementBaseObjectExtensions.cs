/*
 * Reads battery fields from WMI management objects and turns them into a typed status and a
 * bounded charge percentage.
 */
using System;
using System.Management;

namespace QuadeTra.LiveStats.Utils.Windows.PowerManagement
{
    internal enum BatteryStatus : int
    {
        Other = 1,
        Unknown = 2,
        FullyCharged = 3,
        Low = 4,
        Critical = 5,
        Charging = 6,
        ChargingAndHigh = 7,
        ChargingAndLow = 8,
        ChargingAndCritical = 9,
        PartiallyCharged = 11
    }

    internal static class ManagementBaseObjectExtensions
    {
        public static BatteryStatus GetBatteryStatus(this ManagementBaseObject batteryObject)
        {
            var value = batteryObject.GetPropertyValue("BatteryStatus");

            // A missing or non-ushort value, null included, maps to Unknown.
            if (!(value is ushort))
            {
                return BatteryStatus.Unknown;
            }

            // There is no range check, so a ushort with no matching member, such as 10, becomes an
            // unnamed enum value.
            return (BatteryStatus)(ushort)value;
        }

        public static int GetBatteryChargePercentage(this ManagementBaseObject batteryObject)
        {
            var value = batteryObject.GetPropertyValue("EstimatedChargeRemaining");
            // Non-ushort or missing values count as 0, and values above 100 are clamped, so 255
            // gives 100.
            var intValue = value is ushort ? (ushort)value : 0;
            return Math.Min(100, intValue);
        }
    }
}
