/*
 * Builds the end-of-play line for a play. When the action just before it was a recovery at a
 * different yard line, it names who recovered, how far they carried it and where play ended, then
 * adds the end-of-play text. Otherwise only the end-of-play text is given. The action service
 * supplies the previous action, the ruleset service the field rules for the distance, and the
 * message utilities the names and yard text.
 */
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayByPlay.PlayByPlayMessageUtilities;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Properties;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services;
using PlayMessage = QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayByPlay.PlayMessage;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension;


namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayByPlay.GameActionTranslators
{
    using Resources = QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Properties.Resources;

    public class EndOfPlayActionPbpTranslator : IGameActionPbpTranslator
    {
        private readonly IPlayByPlayMessageUtilities _utilities;
        private readonly IActionService _actionService;
        private readonly ILeagueRulesetService _leagueRulesetService;

        public EndOfPlayActionPbpTranslator(IPlayByPlayMessageUtilities utilities, IActionService actionService, ILeagueRulesetService leagueRulesetService)
        {
            _utilities = utilities;
            _actionService = actionService;
            _leagueRulesetService = leagueRulesetService;
        }

        public PlayMessage Translate(GameAction action, PlayTranslationContext context)
        {
            if (!(action is EndOfPlayAction endOfPlayAction))
            {
                return PlayMessage.Empty;
            }

            var recoveredBy = string.Empty;
            var yardDistance = 0;

            // All four tests must pass: a previous play action exists, this action has a yard
            // line, that action is a recovery, and the ball moved from where it was recovered. A
            // recovery at the same spot falls through to the bare end-of-play text.
            if (_actionService.TryGetPreviousGameAction<PlayGameAction>(context.FixtureId, endOfPlayAction.Id, out var previousPlayAction)
                && endOfPlayAction.YardLine != null
                && previousPlayAction is RecoverAction recoverAction
                && recoverAction.YardLine != endOfPlayAction.YardLine)
            {
                // Without a team on the recovery, recoveredBy stays empty, so the bare text is
                // used below.
                if (recoverAction.TeamId != null)
                {
                    var fieldRules = _leagueRulesetService.GetLeagueRuleset(context.FixtureId).Field;
                    recoveredBy = _utilities.GetTeamOrPlayerText(context.FixtureId, recoverAction.PlayerOrTeam, recoverAction.TeamId.Value, context.PlayerNameFormat);
                    yardDistance  = endOfPlayAction.YardLine.GetYardDistance(recoverAction.YardLine, endOfPlayAction.TeamId, fieldRules);
                }
            }

            var message = string.Empty;

            // A distance of zero from GetYardDistance also gives the bare text, even when a
            // recoverer is named.
            if (string.IsNullOrEmpty(recoveredBy) || yardDistance == 0)
            {
                message = Resources.EndOfPlay;
            }
            else
            {
                var eopYardline = _utilities.FormatYardLine(endOfPlayAction.YardLine, context);
                message = string.Format(Resources.EndOfPlayMessage, recoveredBy, _utilities.GetYardsText(yardDistance), string.Format(Resources.ToTheYardLine, eopYardline), Resources.EndOfPlay);
            }

            // With the comma separator, this message follows earlier text after a comma rather
            // than a space when it is appended with PlayMessage's + operator.
            return new PlayMessage(message, separator: ", ");
        }
    }
}
