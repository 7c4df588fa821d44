/*
 * Base for players and coaches that adds a list of foul boxes and license digits, both empty by
 * default.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Models.Actions.Fouls;

namespace QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Models.Team;

public abstract class TeamMember : Person
{
    public List<FoulBox> Fouls { get; } = [];

    public string LicenseLastDigits { get; init; } = string.Empty;
}
