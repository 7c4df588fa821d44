/*
 * Maps the power-management status into the hub's PowerSupplyStatus model.
 */
using QuadeTra.LiveStats.Hubs.ApplicationSupport;
using QuadeTra.LiveStats.Utils.PowerManagement;
using PowerSupplyStatus = QuadeTra.LiveStats.Hubs.ApplicationSupport.PowerSupplyStatus;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.ApplicationSupport.Extensions;

public static class PowerSupplyStatusExtensions
{
    /// <summary>
    /// IsOnMainsPower is true only when the source is PowerSource.Ac. Every other source value maps
    /// to false. HasBattery and the charge percentage are copied unchanged.
    /// </summary>
    public static PowerSupplyStatus ToCoreModel(this LiveStats.Utils.PowerManagement.PowerSupplyStatus powerSupplyStatus)
    {
        return new PowerSupplyStatus
        {
            HasBattery = powerSupplyStatus.HasBattery,
            IsOnMainsPower = powerSupplyStatus.PowerSource == PowerSource.Ac,
            BatteryPercentage = powerSupplyStatus.RemainingBatteryChargePercent
        };
    }
}
