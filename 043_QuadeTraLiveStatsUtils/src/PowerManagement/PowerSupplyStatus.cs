using System;

namespace QuadeTra.LiveStats.Utils.PowerManagement
{
    /// <summary>
    ///     Represents power supply status.
    /// </summary>
    public class PowerSupplyStatus : IEquatable<PowerSupplyStatus>
    {
        /// <summary>
        ///     Gets a value that specifies whether or not system power is dependent on a battery.
        /// </summary>
        public bool HasBattery { get;  }

        /// <summary>
        ///     Gets a value that specifies the current source of power being used by the system.
        /// </summary>
        public PowerSource PowerSource { get; }

        /// <summary>
        ///     Gets a value from 0 (empty) to 100 (fully charged) that represents the remaining battery charge percentage.
        /// </summary>
        public int RemainingBatteryChargePercent { get; }

        public PowerSupplyStatus(bool hasBattery, PowerSource powerSource, int remainingChargePercent)
        {
            HasBattery = hasBattery;
            this.PowerSource = powerSource;
            RemainingBatteryChargePercent = remainingChargePercent;
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as PowerSupplyStatus);
        }

        /// <summary>
        /// HasBattery is left out of the hash; equal instances still hash equally because Equals
        /// also compares it.
        /// </summary>
        public override int GetHashCode()
        {
            return this.PowerSource.GetHashCode() ^ this.RemainingBatteryChargePercent.GetHashCode();
        }

        public bool Equals(PowerSupplyStatus other)
        {
            if (other == null)
            {
                return false;
            }
            return other.HasBattery == this.HasBattery && other.PowerSource == this.PowerSource
                                        && other.RemainingBatteryChargePercent == this.RemainingBatteryChargePercent;
        }

        public static bool operator ==(PowerSupplyStatus status1, PowerSupplyStatus status2)
        {
            // Two nulls are equal; a null left side is unequal to any instance.
            if (ReferenceEquals(status1, null) && ReferenceEquals(status2, null))
            {
                return true;
            }
            return !ReferenceEquals(status1, null) && status1.Equals(status2);
        }

        public static bool operator !=(PowerSupplyStatus status1, PowerSupplyStatus status2)
        {
            return !(status1 == status2);
        }
    }
}
