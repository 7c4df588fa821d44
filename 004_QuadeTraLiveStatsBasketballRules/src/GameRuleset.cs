/*
 * Bundles twelve rule sections into one basketball ruleset exposed through IGameRuleset. Because
 * it is a record with required init-only properties, every section must be set when an instance is
 * created, and a changed ruleset is made by copying one with a with expression.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Challenges;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.FreeThrows;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Shots;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Timeouts;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Turnovers;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Fouls;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Flags;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Games;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Reports;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Scoreboards;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Setups;

namespace QuadeTra.LiveStats.Basketball.Rulesets;

/// <summary>
/// Under DataContract only the DataMember properties are serialized. Each one takes its property
/// name as its serialized name, so renaming a property changes the serialized form of saved or
/// transmitted rulesets.
/// </summary>
[DataContract]
public sealed record GameRuleset : IGameRuleset
{
    [DataMember]
    public required GameRules Game { get; init; }

    [DataMember]
    public required TimeoutRules Timeout { get; init; }

    [DataMember]
    public required TurnoverRules Turnover { get; init; }

    [DataMember]
    public required HeadCoachChallengeRules HeadCoachChallenge { get; init; }

    [DataMember]
    public required ShotRules Shot { get; init; }

    [DataMember]
    public required FoulRules Foul { get; init; }

    [DataMember]
    public required FightingFoulRules FightingFoul { get; init; }

    [DataMember]
    public required FreeThrowRules FreeThrow { get; init; }

    [DataMember]
    public required SetupRules Setup { get; init; }

    [DataMember]
    public required ReportRules Report { get; init; }

    [DataMember]
    public required ScoreboardRules Scoreboard { get; init; }

    [DataMember]
    public required FlagConfiguration Flag { get; init; }
}
