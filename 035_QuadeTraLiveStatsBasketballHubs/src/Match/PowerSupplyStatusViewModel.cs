/*
 * Serializable snapshot of battery and power source, built from an optional PowerSupplyStatus.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Utils.PowerManagement;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match;

[DataContract]
public class PowerSupplyStatusViewModel
{
    [DataMember(IsRequired = true, Name = "hasBattery")]
    public bool HasBattery { get; set; }

    [DataMember(IsRequired = true, Name = "isOnMainsPower")]
    public bool IsOnMainsPower { get; set; }

    [DataMember(IsRequired = true, Name = "batteryPercentage")]
    public int BatteryPercentage { get; set; }

    public PowerSupplyStatusViewModel() { }

    public PowerSupplyStatusViewModel(PowerSupplyStatus? status)
    {
        // A null status leaves the defaults: no battery, not on mains, 0 percent.
        if(status != null)
        {
            HasBattery = status.HasBattery;
            // Mains power means the power source is exactly PowerSource.Ac; any other source reads
            // as false.
            IsOnMainsPower = status.PowerSource == PowerSource.Ac;
            BatteryPercentage = status.RemainingBatteryChargePercent;
        }
    }
}
