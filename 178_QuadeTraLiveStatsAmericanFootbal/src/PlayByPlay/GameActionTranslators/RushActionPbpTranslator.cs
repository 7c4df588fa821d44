/*
 * Produces a rush line from the formation, runner, direction, yards and gain or loss text, an
 * optional bracketed penalty-spot distance and the yard line where the rush ended. The snap and
 * penalty actions come from context.PlayActions. The distance comes from the first rush statistic.
 * The field rules come from the fixture's league ruleset and feed every yard-line calculation. The
 * runner is also stored on the context as the last active player. Any action that is not a
 * RushAction yields PlayMessage.Empty.
 */
using System.Linq;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Penalties;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayByPlay.PlayByPlayMessageUtilities;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayByPlay.GameActionTranslators
{
    using Resources = QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Properties.Resources;

    public class RushActionPbpTranslator : IGameActionPbpTranslator
    {
        private readonly IPlayByPlayMessageUtilities _utilities;
        private readonly ILeagueRulesetService _leagueRulesetService;

        public RushActionPbpTranslator(
            IPlayByPlayMessageUtilities utilities, 
            ILeagueRulesetService leagueRulesetService)
        {
            _utilities = utilities;
            _leagueRulesetService = leagueRulesetService;
        }

        public PlayMessage Translate(GameAction action, PlayTranslationContext context)
        {
            if (!(action is RushAction rushAction))
            {
                return PlayMessage.Empty;
            }

            var play = context.Play;
            var playActions = context.PlayActions;
            var statistics = context.Statistics;
            // With no snap action, the formation helper receives null for both the huddle flag and
            // the formation.
            var snapAction = context.PlayActions.OfType<SnapAction>().FirstOrDefault();
            var playerText = _utilities.GetTeamOrPlayerText(context.FixtureId, rushAction.PlayerOrTeam, rushAction.TeamId, context.PlayerNameFormat);
            context.SetLastActivePlayer(playerText, rushAction.TeamId);
            var fieldRules = _leagueRulesetService.GetLeagueRuleset(context.FixtureId).Field;

            // Only the first rush entry is read; when it is missing the distance is 0 everywhere
            // below, so the end spot equals the line of scrimmage.
            var rushStatistics = statistics.Rushes.FirstOrDefault();
            // The end spot is the line of scrimmage moved by the rush distance for the offensive
            // team play.TeamId, using the fixture's field rules.
            var moveToSpot = play.LineOfScrimmage.AddYards(rushStatistics?.Distance ?? 0, play.TeamId, fieldRules);
            // Only a penalty enforced at some other spot qualifies; its SpottedAt is measured from
            // the line of scrimmage for the offence.
            var penaltiesAction = playActions.OfType<PenaltiesAction>().FirstOrDefault(x => x.EnforcementSpot == PenaltyEnforcementSpot.OtherSpot);
            // This stays null when there is no such penalty or it has no spot, which drops the
            // bracketed text.
            var penaltySpotAdjustedYards = penaltiesAction?.SpottedAt?.GetYardDistance(play.LineOfScrimmage, play.TeamId, fieldRules);

            var penaltySpotAdjustedYardsText = penaltySpotAdjustedYards == null ? string.Empty : string.Format(Resources.BetweenBrackets, penaltySpotAdjustedYards);
            // Any direction outside Left, Right and Middle gives empty text.
            var direction = rushAction.Direction switch
            {
                Direction.Left => Resources.Left,
                Direction.Right => Resources.Right,
                Direction.Middle => Resources.Middle,
                _ => string.Empty
            };

            var message = string.Format(Resources.RushMessage,
                _utilities.GetFormationMessage(snapAction?.IsHuddle, snapAction?.Formation),
                playerText,
                direction,  // Middle of Field
                _utilities.GetYardsText(rushStatistics?.Distance ?? 0), //  for 17 yards",
                _utilities.GetGainLossText(rushStatistics?.Distance ?? 0),
                penaltySpotAdjustedYardsText, //(29)
                string.Format(Resources.ToTheYardLine, _utilities.FormatYardLine(moveToSpot, context))); 
            return new PlayMessage(message);
        }
    }
}
