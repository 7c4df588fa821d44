/*
 * Serializable power status built from a PowerSupplyStatus reading: whether a battery is present,
 * whether the source is mains power, and the remaining charge percent.
 */
#region Using Directives

using System.Runtime.Serialization;
using QuadeTra.LiveStats.Utils.PowerManagement;

#endregion

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match
{
    [DataContract]
    public class PowerSupplyStatusViewModel
    {
        [DataMember(Name = "hasBattery", IsRequired = true)]
        public bool HasBattery { get; set; }

        [DataMember(Name = "isOnMainsPower", IsRequired = true)]
        public bool IsOnMainsPower { get; set; }

        [DataMember(Name = "batteryPercentage", IsRequired = true)]
        public int BatteryPercentage { get; set; }

        public PowerSupplyStatusViewModel()
        {
        }

        public PowerSupplyStatusViewModel(PowerSupplyStatus status)
        {
            // A null status leaves all three values at their defaults: no battery, not on mains, 0
            // percent.
            if (status != null)
            {
                HasBattery = status.HasBattery;
                // Only the Ac power source counts as mains.
                IsOnMainsPower = (status.PowerSource == PowerSource.Ac);
                BatteryPercentage = status.RemainingBatteryChargePercent;
            }
        }
    }
}
