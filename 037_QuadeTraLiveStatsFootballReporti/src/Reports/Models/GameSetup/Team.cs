/*
 * Report view of a team, with names, short and long codes, optional staff and records.
 * BookingEvent.Format prints ShortName and ScoringEvent reads ShortTeamCode.
 */
using QuadeTra.LiveStats.Football.Aggregators.GameSetup.Models;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Persons;
using Staff = QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Persons.Staff;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.Models.GameSetup;

public sealed class Team
{
    public int DwhTeamId { get; set; }
    public string Name { get; init; }
    public string ShortName { get; init; } = null!;
    public string? ShortTeamCode { get; init; }
    public string? LongTeamCode { get; set; }
    public Staff[]? Staff { get; init; }
    public TeamRecord? CompetitionRecord { get; set; }
    public TeamRecord? ConferenceRecord { get; set; }
}
