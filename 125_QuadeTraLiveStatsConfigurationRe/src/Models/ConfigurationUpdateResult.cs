/*
 * Reports whether an update changed the remote configuration file, and when configuration was last
 * fetched successfully.
 */
namespace QuadeTra.LiveStats.Configuration.Remote.Models;

public sealed record ConfigurationUpdateResult
{
    public bool IsConfigurationReloadRequired { get; init; }
    public DateTime? LastUpdatedOnUtc { get; init; }
}
