/*
 * Flags for the lifecycle manager; IsGameDeleteRestricted gates its deletability check.
 */
namespace QuadeTra.LiveStats.GameLifecycle.Services.Settings;

public sealed record GameLifecycleManagerSettings
{
    public required bool IsGameDeleteRestricted { get; init; }

    public required bool IsStatisticianIdentityPersisted { get; init; }
}
