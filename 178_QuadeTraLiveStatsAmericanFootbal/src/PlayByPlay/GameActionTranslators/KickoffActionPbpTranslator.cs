/*
 * Writes the kickoff line: the kicker, an onside marker when the kick was onside, the kick
 * distance and the yard line where the ball was received. Actions that are not kickoffs, and
 * kickoffs that were not taken, give an empty message. The distance comes from the play's kickoff
 * statistics rather than from the action, and the receiving spot is derived from that distance.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayByPlay.PlayByPlayMessageUtilities;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Properties;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services;
using PlayMessage = QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayByPlay.PlayMessage;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayByPlay.GameActionTranslators
{
    using Resources = QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Properties.Resources;

    public class KickoffActionPbpTranslator : IGameActionPbpTranslator
    {
        private readonly IPlayByPlayMessageUtilities _utilities;
        private readonly ILeagueRulesetService _leagueRulesetService;
        public KickoffActionPbpTranslator(IPlayByPlayMessageUtilities utilities, ILeagueRulesetService leagueRulesetService)
        {
            _utilities = utilities;
            _leagueRulesetService = leagueRulesetService;
        }

        public PlayMessage Translate(GameAction action, PlayTranslationContext context)
        {
            if (!(action is KickoffAction kickoffAction) || !kickoffAction.WasTaken)
            {
                return PlayMessage.Empty;
            }

            var fieldRules = _leagueRulesetService.GetLeagueRuleset(context.FixtureId).Field;
            var play = context.Play;
            // Missing kickoff statistics count as a zero-yard kick, which puts the receiving yard
            // line at the line of scrimmage.
            var kickDistance = context.Statistics.Kickoff?.Distance ?? 0;
            // AddYards moves the line of scrimmage by the kick distance for play.TeamId under the
            // league field rules. The result is the spot quoted in the to-the-yard-line text.
            var receivingYardLine = play.LineOfScrimmage.AddYards(kickDistance, play.TeamId, fieldRules);
            var receivingYardLineText = _utilities.FormatYardLine(receivingYardLine, context);
            var onsideKick = kickoffAction.IsOnside ? Resources.Onside : string.Empty;

            return new PlayMessage(string.Format(Resources.KickOffMessage,
                _utilities.GetPlayerText(context.FixtureId, kickoffAction.KickerId, context.PlayerNameFormat),
                onsideKick,
                _utilities.GetYardsText(kickDistance),
                string.Format(Resources.ToTheYardLine, receivingYardLineText)));
        }
    }
}
