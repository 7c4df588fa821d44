/*
 * Holds the fixture, user, correlation id, command id and source of the running command in an
 * AsyncLocal slot, so the values follow awaited continuations of the same logical flow. Initialize
 * fills the slot and throws if the current flow already has one. Disposing the returned instance
 * empties the slot so a later command can initialize.
 */
namespace QuadeTra.LiveStats.Domain;

public sealed class CommandAsyncExecutionContext : IDisposable
{
    bool _disposed = false;
    /// <summary>
    /// Returns null when no context has been initialized in the current flow, despite the
    /// non-nullable type.
    /// </summary>
    public static CommandAsyncExecutionContext Current => _currentContext.Value;

    public string FixtureId { get; private init; } = string.Empty;
    public string UserId { get; private init; } = string.Empty;
    public Guid CorrelationId { get; private init; }
    public Guid CommandId { get; private init; }
    public string Source { get; private init; } = null!;

    private static readonly AsyncLocal<CommandAsyncExecutionContext?> _currentContext = new();

    public static CommandAsyncExecutionContext Initialize(
        string fixtureId,
        Guid correlationId,
        Guid commandId,
        string userId,
        string source)
    {
        if (_currentContext.Value != null)
        {
            throw new InvalidOperationException($"{nameof(CommandAsyncExecutionContext)} is already initialized.");
        }

        CommandAsyncExecutionContext correlationContext = new()
        {
            FixtureId = fixtureId,
            CorrelationId = correlationId,
            CommandId = commandId,
            UserId = userId,
            Source = source
        };

        _currentContext.Value = correlationContext;
        return correlationContext;
    }

    public void Dispose()
    {
        if (_disposed)
            return;

        // Emptying the slot is what lets a later Initialize in the same flow succeed instead of
        // throwing.
        _currentContext.Value = null;
        _disposed = true;
    }
}
