/*
 * Per-thread command context. Current lazily creates one instance for each thread, and Initialize
 * fills it once, throwing if that thread's instance is already initialized. Dispose drops the
 * thread's instance so the next Current access creates a fresh, uninitialized one. Values do not
 * follow async continuations onto other threads.
 */
namespace QuadeTra.LiveStats.Domain;

public sealed class CommandExecutionContext : IDisposable
{
    private bool _isInitialized;

    public string FixtureId { get; private set; }
    public Guid CorrelationId { get; private set; }
    public Guid CommandId { get; private set; }
    public string UserId { get; private set; }
    public string Source { get; private set; }

    private CommandExecutionContext()
    {
    }

    [ThreadStatic]
    private static CommandExecutionContext? _current;

    /// <summary>
    /// Before Initialize, this yields an instance whose string properties are null and whose Guids
    /// are empty.
    /// </summary>
    public static CommandExecutionContext Current => _current ??= new CommandExecutionContext();

    public static CommandExecutionContext Initialize(string fixtureId,
        Guid correlationId,
        Guid commandId,
        string userId,
        string source)
    {
        if (Current._isInitialized)
        {
            throw new InvalidOperationException($"{nameof(CommandExecutionContext)} is already initialized!");
        }

        Current._isInitialized = true;
        Current.FixtureId = fixtureId;
        Current.CorrelationId = correlationId;
        Current.UserId = userId;
        Current.Source = source;
        Current.CommandId = commandId;

        return Current;
    }

    public void Dispose()
    {
        // Clears the calling thread's context, whichever instance Dispose is called on.
        _current = null;
    }
}
