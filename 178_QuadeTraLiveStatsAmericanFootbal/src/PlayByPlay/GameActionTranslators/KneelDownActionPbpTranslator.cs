/*
 * Writes the kneel-down line with the last active player for the kneeling team, the yard line, and
 * the distance from the line of scrimmage. The message is built to replace, not extend, whatever
 * the play's earlier actions produced.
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

    public class KneelDownActionPbpTranslator : IGameActionPbpTranslator
    {
        private readonly IPlayByPlayMessageUtilities _utilities;
        private readonly ILeagueRulesetService _leagueRulesetService;

        public KneelDownActionPbpTranslator(IPlayByPlayMessageUtilities utilities, ILeagueRulesetService leagueRulesetService)
        {
            _utilities = utilities;
            _leagueRulesetService = leagueRulesetService;
        }

        public PlayMessage Translate(GameAction action, PlayTranslationContext context)
        {
            if (!(action is KneelDownAction kneelDownAction))
            {
                return PlayMessage.Empty;
            }

            var fieldRules = _leagueRulesetService.GetLeagueRuleset(context.FixtureId).Field;
            string playerOrTeam = context.GetLastActivePlayer(kneelDownAction.TeamId);
            // When no last active player is stored for the team, the by-player part is dropped
            // instead of formatting an empty name.
            string playerName = !string.IsNullOrEmpty(playerOrTeam) ? string.Format(Resources.ByPlayer, playerOrTeam) : string.Empty;
            var yardLineText = _utilities.FormatYardLine(kneelDownAction.YardLine, context);
            // The distance runs from the line of scrimmage to the kneel spot for the kneeling team
            // under the league field rules. The bare number goes into the template after the
            // loss-of text, not through GetYardsText.
            var yardDistance = context.Play.LineOfScrimmage.GetYardDistance(kneelDownAction.YardLine, kneelDownAction.TeamId, fieldRules);
            
            string message = string.Format(Resources.KneelDownMessage, playerName, string.Format(Resources.AtYardline, yardLineText), Resources.ForLossOf, yardDistance );
            // overrides: true makes PlayMessage's + operator return this message alone, dropping
            // the text built up before it.
            return new PlayMessage(message, overrides: true);
        }
    }
}
