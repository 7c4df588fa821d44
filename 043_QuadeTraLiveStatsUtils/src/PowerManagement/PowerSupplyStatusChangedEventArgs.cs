using System;

namespace QuadeTra.LiveStats.Utils.PowerManagement
{
    /// <summary>
    ///     Provides data for power supply status changed event.
    /// </summary>
    public class PowerSupplyStatusChangedEventArgs : EventArgs
    {
        /// <summary>
        ///     Gets power supply status.
        /// </summary>
        public PowerSupplyStatus Status { get; }

        public PowerSupplyStatusChangedEventArgs(PowerSupplyStatus status)
        {
            Status = status;
        }
    }
}
