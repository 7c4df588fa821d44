/*
 * Placeholder power provider that reports a fixed status of false, an Unknown source and 0, and
 * never raises its change event.
 */
using QuadeTra.LiveStats.Utils.PowerManagement;

namespace QuadeTra.LiveStats.Configuration.System;

public sealed class EmptyPowerSupplyStatusProvider : IPowerSupplyStatusProvider
{
    public EmptyPowerSupplyStatusProvider()
    {
        Status = new PowerSupplyStatus(false, PowerSource.Unknown, 0);
    }

    #pragma warning disable CS0067 // Inutiliza este provider, porém para implementar a interface o evento de mudança de status deve ser implementado.
    /// <summary>
    /// The event is declared only to satisfy the interface and is never raised, hence the
    /// suppressed unused-event warning.
    /// </summary>
    public event EventHandler<PowerSupplyStatusChangedEventArgs> PowerSupplyStatusChanged;
    #pragma warning restore CS0067 // Inutiliza este provider, porém para implementar a interface o evento de mudança de status deve ser implementado.
    
    public PowerSupplyStatus Status { get; }
}
