/*
 * Settings for the remote manager; the flag must be set on creation.
 */
namespace QuadeTra.LiveStats.GameLifecycle.Remote.Settings;

public sealed record GameLifecycleRemoteManagerSettings
{
    public required bool IsGameTakeoverEnabled { get; init; }
}
