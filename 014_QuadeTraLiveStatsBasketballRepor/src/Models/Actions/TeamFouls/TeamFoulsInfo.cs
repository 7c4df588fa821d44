/*
 * Groups the team-foul slot arrays for each of the four regular periods.
 */
namespace QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Models.Actions.TeamFouls;

public sealed record TeamFoulsInfo(TeamFoulBox[] FirstPeriod, TeamFoulBox[] SecondPeriod, TeamFoulBox[] ThirdPeriod, TeamFoulBox[] FourthPeriod);
