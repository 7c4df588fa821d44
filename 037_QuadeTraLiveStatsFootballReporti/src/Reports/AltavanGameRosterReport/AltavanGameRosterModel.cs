/*
 * Holds the data for one team's game roster: the team and opponent names, the scheduled time, an
 * optional pitch, and arrays of team officials and players, all set through public properties.
 */
using System;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Persons;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.AltavanGameRosterReport;

public sealed class AltavanGameRosterModel : AltavanReportModelBase
{
    public AltavanGameRosterModel()
    {
        // Both arrays start empty, so readers can iterate them before any caller assigns real
        // lists.
        TeamOfficials = Array.Empty<Staff>();
        Players = Array.Empty<Player>();
    }
       
    public string TeamName { get; set; } = null!;

    public string OpponentTeamName { get; set; } = null!;

    public DateTime ScheduledOn { get; set; }

    public string? Pitch { get; set; }

    public Staff[] TeamOfficials { get; set;}

    public Player[] Players { get; set;}
}
