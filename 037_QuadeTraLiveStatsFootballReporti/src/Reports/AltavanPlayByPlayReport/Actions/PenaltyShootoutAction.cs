/*
 * Formats one penalty shootout attempt with the same optional taker, outcome and keeper parts as
 * an in-game penalty, but a present keeper is wrapped in square brackets instead of being
 * introduced as a save.
 */
using QuadeTra.LiveStats.Football.Domain.Events.Penalties;
using QuadeTra.LiveStats.Football.ReportingService.Formatting;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.GameSetup;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Persons;
using System;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.AltavanPlayByPlayReport.Actions;

public sealed class PenaltyShootoutAction : PlayByPlayAction
{
    private readonly Team team;
    private readonly Player? taker;
    private readonly Player? opponentGoalKeeper;
    private readonly PenaltyOutcome? outcome;

    public PenaltyShootoutAction(Team team,
        Player? taker,
        PenaltyOutcome? outcome,
        Player? opponentGoalKeeper,
        TimeSpan time)
        : base(time)
    {
        this.team = team;
        this.taker = taker;
        this.opponentGoalKeeper = opponentGoalKeeper;
        this.outcome = outcome;
    }

    public override string GetFormattedMessage()
    {
        var takerName = Formatter.FormatIfNotNull(taker, FormatFullName)
            .WithPrefixIfNotEmpty(" ");

        // Goal renders " MADE", ShotOff and ShotOn render " MISSED", and a null or unmapped
        // outcome leaves nothing.
        var formattedOutcome = Formatter.FormatIfNotNull(outcome, FormatOutcome)
            .WithPrefixIfNotEmpty(" ")
            .ToUpper();

        var goalKeeperName = Formatter.FormatIfNotNull(opponentGoalKeeper, FormatFullName)
            .WithPrefixAndPostfixIfNotEmpty(" [", "]");

        // Example with all parts set: "Shootout attempt by <short> <taker> MADE [<keeper>]."
        return $"Shootout attempt by {team.ShortName}{takerName}{formattedOutcome}{goalKeeperName}.";
    }
}
