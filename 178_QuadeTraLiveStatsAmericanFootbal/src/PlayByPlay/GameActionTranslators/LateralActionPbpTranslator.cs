/*
 * Turns a lateral action into a play-by-play sentence naming the actor, the yards gained or lost
 * and the yard line reached. The distance and end spot come from the next play action in the same
 * play, measured from the lateral's own yard line. Before that lookup, the actor is recorded in
 * the context as the last active player.
 */
namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayByPlay.GameActionTranslators
{
    using Services;
    using ActionLogs.Actions;
    using PlayByPlayMessageUtilities;
    using Properties;
    using Domain.Shared.Extension;

    public class LateralActionPbpTranslator : IGameActionPbpTranslator
    {
        private readonly IPlayByPlayMessageUtilities _utilities;
        private readonly IActionService _actionService;
        private readonly ILeagueRulesetService _leagueRulesetService;

        public LateralActionPbpTranslator(IPlayByPlayMessageUtilities utilities, IActionService actionService,
            ILeagueRulesetService leagueRulesetService)
        {
            _utilities = utilities;
            _actionService = actionService;
            _leagueRulesetService = leagueRulesetService;
        }

        public PlayMessage Translate(GameAction action, PlayTranslationContext context)
        {
            if (!(action is LateralAction lateralAction))
            {
                return PlayMessage.Empty;
            }

            var actorText = _utilities.GetTeamOrPlayerText(context.FixtureId, lateralAction.PlayerOrTeam, lateralAction.TeamId, context.PlayerNameFormat);
            // Recorded on the shared context before the yard lookup, so it is set even when no
            // distance can be computed.
            context.SetLastActivePlayer(actorText, lateralAction.TeamId);
            // These defaults are used when there is no following action with a yard line, or when
            // either yard line is null; the message then shows a zero-yard gain and an unset
            // YardLine.
            var yards = 0;
            var yardLine = new Domain.Shared.YardLine();

            if (_actionService.TryGetNextPlayAction(context.FixtureId, lateralAction.PlayId, lateralAction.Id, out PlayGameAction nextPlayAction)
                && lateralAction.YardLine != null
                && nextPlayAction is IActionWithYardLine ayl
                && ayl.YardLine != null)
            {
                var ruleset = _leagueRulesetService.GetLeagueRuleset(context.FixtureId).Field;
                // Distance runs from the lateral's spot to the next action's spot, judged for the
                // lateral team's side under the fixture league's field rules.
                yards = ayl.YardLine.GetYardDistance(lateralAction.YardLine, lateralAction.TeamId, ruleset);
                yardLine = ayl.YardLine;
            }

            var yardsText = _utilities.GetGainLossText(yards);

            var label = _utilities.GetYardsText(yards);
            var yardsLabel = _utilities.FormatYardLine(yardLine, context, string.Empty);

            return new PlayMessage($"{string.Format(Resources.LateralMessage, actorText, label, yardsText, string.Format(Resources.ToTheYardLine, yardsLabel))}", false, " ");
        }
    }
}
