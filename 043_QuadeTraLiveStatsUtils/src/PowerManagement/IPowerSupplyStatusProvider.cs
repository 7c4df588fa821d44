/*
 * Exposes the current power supply status and a PowerSupplyStatusChanged event for subscribers.
 */
using System;

namespace QuadeTra.LiveStats.Utils.PowerManagement
{
    public interface IPowerSupplyStatusProvider
    {
        PowerSupplyStatus Status
        {
            get;
        }

        event EventHandler<PowerSupplyStatusChangedEventArgs> PowerSupplyStatusChanged;
    }

}
