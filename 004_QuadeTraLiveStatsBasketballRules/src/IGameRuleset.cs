using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Challenges;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.FreeThrows;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Fouls;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Shots;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Timeouts;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Turnovers;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Flags;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Games;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Reports;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Scoreboards;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Setups;

namespace QuadeTra.LiveStats.Basketball.Rulesets;

/// <summary>
/// Represents a basketball ruleset containing all game behavior configuration.
/// </summary>
public interface IGameRuleset
{
    /// <summary>
    /// Gets the configured game clock configuration.
    /// </summary>
    public GameRules Game { get; }

    /// <summary>
    /// Gets the configured timeout configuration.
    /// </summary>
    public TimeoutRules Timeout { get; }

    /// <summary>
    /// Gets the configured turnover configuration.
    /// </summary>
    public TurnoverRules Turnover { get; }

    /// <summary>
    /// Gets the configured head coach challenge configuration.
    /// </summary>
    public HeadCoachChallengeRules HeadCoachChallenge { get; }

    /// <summary>
    /// Gets the configured shot configuration.
    /// </summary>
    public ShotRules Shot { get; }

    /// <summary>
    /// Gets the configured free throw configuration.
    /// </summary>
    public FreeThrowRules FreeThrow { get; }

    /// <summary>
    /// Gets the configured foul configuration.
    /// </summary>
    public FoulRules Foul { get; }

    /// <summary>
    /// Gets the configured fighting foul configuration.
    /// </summary>
    public FightingFoulRules FightingFoul { get; }

    /// <summary>
    /// Gets the configured setup configuration.
    /// </summary>
    public SetupRules Setup { get; }

    /// <summary>
    /// Gets the configured report configuration.
    /// </summary>
    public ReportRules Report { get; }

    /// <summary>
    /// Gets the configured scoreboard configuration.
    /// </summary>
    public ScoreboardRules Scoreboard { get; }

    /// <summary>
    /// Gets the configured flag settings for the match.
    /// </summary>
    public FlagConfiguration Flag { get; }
}
