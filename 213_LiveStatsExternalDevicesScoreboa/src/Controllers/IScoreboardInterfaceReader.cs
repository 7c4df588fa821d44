/*
 * Contract for a disposable scoreboard connection that raises parsed models of type T along with
 * connected, disconnected and disconnecting events. Disconnect takes the reason that Disconnecting
 * then carries, and ConnectionStatus reports the current state.
 */
using System;
using LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Events;
using LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Output;

namespace LiveStats.ExternalDevices.ScoreboardIntegration.Controllers
{
    public interface IScoreboardInterfaceReader<T> : IDisposable where T:ScoreboardModelBase
    {
        event EventHandler<Events.ScoreboardUpdatedEventArgs<T>> ScoreboardUpdated;
        event EventHandler<ConnectedEventArgs> Connected;
        event EventHandler<DisconnectedEventArgs> Disconnected;
        event EventHandler<DisconnectingEventArgs> Disconnecting;
        void Disconnect(DisconnectingReason reason);
        ConnectionStatus ConnectionStatus { get; }
    }
}
