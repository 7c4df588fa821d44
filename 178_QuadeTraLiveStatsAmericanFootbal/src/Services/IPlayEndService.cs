/*
 * Works out how a play ends and what follows it: the next play definition, play status, end and
 * original end yard lines, the dead-ball enforcement spot, and whether a play is the last in its
 * drive or starts a new one.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services
{
public interface IPlayEndService
{
    /// <summary>
    /// transferredPenalties defaults to null and can be omitted.
    /// </summary>
    PlayDefinition GetNextPlayDefinition(Play play, GameAction[] playActions, ILeagueRuleset ruleset, Penalty[] transferredPenalties = null);

    /// <summary>
    /// Returns a PlayDefinition built from an existing one and a line of scrimmage.
    /// </summary>
    PlayDefinition UpdatePlayDefinition(PlayDefinition playDefinition, YardLine lineOfScrimmage);

    PlayStatus GetPlayStatus(GameAction[] playActions, PlayDefinition nextPlayDefinition);

    YardLine GetEndYardLine(GameAction[] playActions, Play play, ILeagueRuleset ruleset);

    YardLine GetOriginalEndYardLine(GameAction[] playActions, Play play, ILeagueRuleset ruleset);

    /// <summary>
    /// overtimeShootoutPeriod is nullable here and in StartsNewDrive.
    /// </summary>
    bool IsLastPlayInDrive(PlayGameAction[] playActions, Play play, int? overtimeShootoutPeriod);

    YardLine FindDeadBallEnforcementSpot(Play play, GameAction[] playActions, ILeagueRuleset ruleset);

    bool StartsNewDrive(Play lastPlay, PlayDefinition nextPlay, int? overtimeShootoutPeriod);
 }
}
