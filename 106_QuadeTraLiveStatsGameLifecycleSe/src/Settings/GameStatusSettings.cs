/*
 * Holds the one flag that lets the status service offer game takeover.
 */
namespace QuadeTra.LiveStats.GameLifecycle.Services.Settings;

public sealed record GameStatusSettings
{
    public required bool IsGameTakeoverEnabled { get; init; }
}
