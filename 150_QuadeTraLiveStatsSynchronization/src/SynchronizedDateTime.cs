namespace QuadeTra.LiveStats.Synchronization.Time;

using System;

/// <summary>
/// Provides access to the current time synchronized with a network time source.
/// </summary>
public static class SynchronizedDateTime
{
    // _synchronizedTimeProvider is null until SetProviderInstance is called during app startup.
    private static TimeProvider? _synchronizedTimeProvider;

    /// <summary>
    /// Gets the current time, adjusted using the latest time synchronization data.
    /// </summary>
    /// <returns>A DateTimeOffset representing the current synchronized time.</returns>
    public static DateTimeOffset GetUtcNowOffset() =>
        (_synchronizedTimeProvider?.GetUtcNow()) ??
        DateTimeOffset.UtcNow; // Do not throw from null as SSP could use a non-synchronizing fallback, typically in local development.

    /// <summary>
    /// Gets the current time, adjusted using the latest time synchronization data.
    /// </summary>
    /// <returns>A DateTime representing the current synchronized time.</returns>
    public static DateTime GetUtcNow() =>
        (_synchronizedTimeProvider?.GetUtcNow().UtcDateTime) ??
        DateTime.UtcNow; // Do not throw from null as SSP could use a non-synchronizing fallback, typically in local development.

    /// <summary>
    /// Sets the TimeProvider that maintains the synchronized time.
    /// </summary>
    /// <param name="timeProvider">The time provider responsible for maintaining time synchronization.</param>
    /// <exception cref="InvalidOperationException">Thrown if a provider has already been set.</exception>
    /// <remarks>
    /// This method should only be called during the initialization of the system and will throw an exception if the provider has already been set.
    /// </remarks>
    public static void SetProviderInstance(TimeProvider timeProvider)
    {
        // A second call is rejected rather than replacing the provider, so every caller reads from
        // one clock once startup has set it.
        if (_synchronizedTimeProvider is not null) {
            throw new InvalidOperationException("The Synchronized time provider has already been set.");
        }
        // This is a plain static write without a lock, so the check above guards only against
        // sequential repeat calls, not concurrent ones.
        _synchronizedTimeProvider = timeProvider;
    }
}
