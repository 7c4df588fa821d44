/*
 * Holds one required flag that turns game takeover on or off.
 */
namespace QuadeTra.LiveStats.GameLifecycle.Services.Settings;

public sealed record GameStatusSettings
{
    public required bool IsGameTakeoverEnabled { get; init; }
}
