/*
 * Formats a foul as a sentence naming the full team name, not the short name, of the team that
 * committed it; the stored time is not printed.
 */
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.GameSetup;
using System;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.AltavanPlayByPlayReport.Actions;

public sealed class FoulAction : PlayByPlayAction
{
    private readonly Team foulByTeam;

    public FoulAction(Team foulByTeam, TimeSpan time)
        : base(time)
    {
        this.foulByTeam = foulByTeam;
    }

    public override string GetFormattedMessage()
    {
        return $"Foul on {foulByTeam.Name}.";
    }
}
