/*
 * Converts a nullable power management status into the hub's power supply model.
 */
using QuadeTra.LiveStats.Hubs.ApplicationSupport;
using QuadeTra.LiveStats.Utils.PowerManagement;
using PowerSupplyStatus = QuadeTra.LiveStats.Hubs.ApplicationSupport.PowerSupplyStatus;

namespace QuadeTra.LiveStats.Hubs.Extensions;

public static class PowerSupplyStatusExtensions
{
    public static PowerSupplyStatus ToHubModel(
        this Utils.PowerManagement.PowerSupplyStatus? status)
    {
        // A null status gives a default-constructed model instead of null, so callers always
        // receive an object.
        if (status == null) return new PowerSupplyStatus();

        return new PowerSupplyStatus()
        {
            HasBattery = status.HasBattery,
            BatteryPercentage = status.RemainingBatteryChargePercent,
            IsOnMainsPower = status.PowerSource == PowerSource.Ac
        };
    }
}
