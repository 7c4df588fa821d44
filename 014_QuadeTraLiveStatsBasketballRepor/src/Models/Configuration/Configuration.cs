/*
 * Bundles the score, team and ink settings. Each section is created once and can't be replaced,
 * but its properties can be set.
 */
namespace QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Models.Configuration;

public sealed class Configuration
{
    public ScoreConfiguration Score { get; } = new ScoreConfiguration();

    public TeamsConfiguration Teams { get; } = new TeamsConfiguration();

    public InkConfiguration Ink { get; } = new InkConfiguration();
}
