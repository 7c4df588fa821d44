/*
 * Event data carrying a fixture's new connection status.
 */
namespace QuadeTra.LiveStats.DataPlatform.Models.Arguments;

public sealed class ConnectionStatusEventArgs : FixtureEventArgs
{
    public required ConnectionStatus Status { get; init; }
}
