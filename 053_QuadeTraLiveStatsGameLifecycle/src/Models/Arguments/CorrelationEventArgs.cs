namespace QuadeTra.LiveStats.GameLifecycle.Models.Arguments;

/// <summary>
/// Contains fixture data related to an event
/// </summary>
public class CorrelationEventArgs : EventArgs
{
    /// <summary>
    /// Gets value as a unique identifier to support event chaining between systems
    /// </summary>
    public required Guid CorrelationId { get; init; }
}
