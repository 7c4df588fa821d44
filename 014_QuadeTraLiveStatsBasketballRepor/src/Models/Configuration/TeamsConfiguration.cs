/*
 * Holds the regular foul counts for players and for coaches; both start at zero.
 */
namespace QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Models.Configuration;

public sealed class TeamsConfiguration
{
    public int PlayerRegularFoulsCount { get; set; }

    public int CoachRegularFoulsCount { get; set; }
}
