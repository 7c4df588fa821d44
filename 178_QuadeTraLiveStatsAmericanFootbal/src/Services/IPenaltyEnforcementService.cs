/*
 * Applies penalty rules to a play: where the play ends, where enforcement starts, whether a
 * penalty gives an automatic first down or loss of a down, and any additional penalty yards per
 * team.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayEnd.Penalties;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services
{
    public interface IPenaltyEnforcementService
    {
        /// <summary>
        /// Takes the dead-ball yard line as well as the play's actions, so the end spot is worked
        /// out from both.
        /// </summary>
        YardLine GetPlayEndSpot(Play play, GameAction[] playActions, PenaltiesAction penaltiesAction, YardLine deadBallYardLine, ILeagueRuleset leagueRuleset);
        YardLine GetEnforcementLine(Play play, PenaltiesAction penaltiesAction, ILeagueRuleset leagueRuleset);
        bool IsAutoFirstDown(Play play, GameAction[] playActions, Penalty penalty, PenaltiesAction penaltiesAction, ILeagueRuleset leagueRuleset);
        bool IsLossOfADown(Play play, GameAction[] playActions, Penalty penalty, PenaltiesAction penaltiesAction, ILeagueRuleset leagueRuleset);
        /// <summary>
        /// Needs the ending yard line as input, so that spot must be known before this is called.
        /// </summary>
        TeamPenaltyYards GetAdditionalPenaltyYards(Play play, PenaltiesAction penaltiesAction, YardLine endingYardLine, ILeagueRuleset leagueRuleset);

    }
}
