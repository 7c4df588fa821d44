/*
 * Reports whether the machine has a battery, whether it is running on mains power, and the battery
 * charge as an integer percentage; each value is required on deserialization.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Hubs.ApplicationSupport;

[DataContract]
public class PowerSupplyStatus
{
    [DataMember(IsRequired = true, Name = "hasBattery")]
    public bool HasBattery { get; set; }

    [DataMember(IsRequired = true, Name = "isOnMainsPower")]
    public bool IsOnMainsPower { get; set; }

    [DataMember(IsRequired = true, Name = "batteryPercentage")]
    public int BatteryPercentage { get; set; }
}
