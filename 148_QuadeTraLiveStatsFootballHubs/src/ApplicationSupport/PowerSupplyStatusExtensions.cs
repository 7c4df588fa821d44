/*
 * Converts the power-management utility's status into the hub model. It copies battery presence
 * and remaining charge, and reports mains power as true only when the power source is Ac.
 */
using QuadeTra.LiveStats.Hubs.ApplicationSupport;
using PowerManagement = QuadeTra.LiveStats.Utils.PowerManagement;

namespace QuadeTra.LiveStats.Football.Hubs.ApplicationSupport
{
    public static class PowerSupplyStatusExtensions
    {
        public static PowerSupplyStatus ToModel(this PowerManagement.PowerSupplyStatus status)
        {
            return new PowerSupplyStatus
            {
                HasBattery          = status.HasBattery,
                BatteryPercentage   = status.RemainingBatteryChargePercent,
                IsOnMainsPower      = status.PowerSource == PowerManagement.PowerSource.Ac
            };
        }
    }
}
