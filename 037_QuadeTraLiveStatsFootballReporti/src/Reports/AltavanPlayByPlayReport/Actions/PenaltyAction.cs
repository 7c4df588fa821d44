/*
 * Formats a penalty kick during play, joining the team's short name, an optional taker, an
 * optional upper-cased outcome and an optional opposing keeper into one sentence. Each optional
 * piece is formatted only when present and carries its own leading separator.
 */
using QuadeTra.LiveStats.Football.Domain.Events.Penalties;
using QuadeTra.LiveStats.Football.ReportingService.Formatting;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.GameSetup;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Persons;
using System;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.AltavanPlayByPlayReport.Actions;

public sealed class PenaltyAction : PlayByPlayAction
{
    private readonly Team team;
    private readonly Player? taker;
    private readonly Player? opponentGoalKeeper;
    private readonly PenaltyOutcome? outcome;

    public PenaltyAction(Team team, Player? taker, PenaltyOutcome? outcome, Player? opponentGoalKeeper, TimeSpan time)
        : base(time)
    {
        this.team = team;
        this.taker = taker;
        this.opponentGoalKeeper = opponentGoalKeeper;
        this.outcome = outcome;
    }

    public override string GetFormattedMessage()
    {
        var takerName = Formatter
            .FormatIfNotNull(taker, FormatFullName)
            .WithPrefixIfNotEmpty(" ");

        var goalKeeperName = Formatter
            .FormatIfNotNull(opponentGoalKeeper, FormatFullName)
            .WithPrefixIfNotEmpty(", save ");

        // The outcome maps through PlayByPlayAction.FormatOutcome and is upper-cased after the
        // prefix, so Goal becomes " MADE" and ShotOff or ShotOn become " MISSED".
        var formattedOutcome = Formatter
            .FormatIfNotNull(outcome, FormatOutcome)
            .WithPrefixIfNotEmpty(" ")
            .ToUpper();

        // With taker and keeper set and outcome ShotOn: "PENALTY KICK by <short> <taker> MISSED,
        // save <keeper>."; the ", save" part appears whenever a keeper is present, whatever the
        // outcome.
        return $"PENALTY KICK by {team.ShortName}{takerName}{formattedOutcome}{goalKeeperName}.";
    }
}
