/*
 * Turns a return action into a play-by-play line giving the returner, the yards gained or lost and
 * the yard line where the return ended. Translate resolves the player text through the message
 * utilities and stores it on the shared context as the last active player. It then asks the action
 * service for the play action that follows the return, and uses it to pick the ending spot. The
 * distance comes from the play statistics, matched by the return's id. Any action that is not a
 * ReturnAction yields PlayMessage.Empty.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayByPlay.PlayByPlayMessageUtilities;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays;
using System.Linq;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayByPlay.GameActionTranslators
{
    using Resources = QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Properties.Resources;

    public class ReturnActionPbpTranslator : IGameActionPbpTranslator
    {
        private readonly IPlayByPlayMessageUtilities _utilities;
        private readonly IActionService _actionService;

        public ReturnActionPbpTranslator(
            IPlayByPlayMessageUtilities utilities, 
            IActionService actionService)
        {
            _utilities = utilities;
            _actionService = actionService;
        }

        public PlayMessage Translate(GameAction action, PlayTranslationContext context)
        {
            if (!(action is ReturnAction returnAction))
            {
                return PlayMessage.Empty;
            }
           
            var play = context.Play;

            var playerText = _utilities.GetTeamOrPlayerText(context.FixtureId, returnAction.PlayerOrTeam, returnAction.TeamId, context.PlayerNameFormat);
            // Stores the returner on the context passed to every translator for this play, so the
            // value is visible to whatever reads the context after this call.
            context.SetLastActivePlayer(playerText, returnAction.TeamId);

            // The bool result is ignored; when nothing follows the return, postReturnPlay stays
            // null and the switch below handles that case.
            _actionService.TryGetNextPlayAction<PlayGameAction>(context.FixtureId, play.Id, returnAction.Id, out var postReturnPlay);
            // The touchdown arm sits first, so it wins even if the touchdown also carries a yard
            // line; it places the spot at 0 on the side of the team opposite the scorer. A null
            // follow-up with NoReturn set falls back to the return's own yard line. A null
            // follow-up without NoReturn matches no typed pattern and gives null.
            var lastYardLine = postReturnPlay switch
            {
                TouchdownAction touchdownAction => new YardLine(touchdownAction.TeamId.GetOppositeTeam(), 0),
                null when returnAction.NoReturn => returnAction.YardLine,
                IActionWithYardLine actionWithYardLine => actionWithYardLine.YardLine,
                _ => null,
            };
            var returnYards = GetReturnYards(context.Statistics, returnAction.Id);
            var yardLineText = _utilities.FormatYardLine(lastYardLine, context);
            // Only a negative distance adds the loss text; zero counts as a gain, so 0 yields
            // empty loss text and -3 yields the loss text before the yards text.
            var forLossOfText = returnYards >= 0 ?  string.Empty : Resources.ForLossOf;
            var message = string.Format(Resources.ReturnMessage, 
                playerText,
                forLossOfText, // for loss of
                _utilities.GetYardsText(returnYards), // 16 yards
                string.Format(Resources.ToTheYardLine, yardLineText));
            return new PlayMessage(message);
        }

        /// <summary>
        /// Searches interceptions, fumble returns, kickoff returns and punt returns in that order,
        /// and the first entry whose GameActionId equals the return's id wins; a null list is
        /// skipped. With no match it takes the first Miscellaneous entry's Yards without checking
        /// its id, and 0 when that list is null or empty.
        /// </summary>
        private static int GetReturnYards(PlayStatistics playStatistics, System.Guid returnId)
        {
            var interception = playStatistics.Interceptions?.FirstOrDefault(x => x.GameActionId == returnId);
            if (interception != null)
            {
                return interception.Distance;
            }

            var fumbleReturn = playStatistics.FumbleReturns?.FirstOrDefault(x => x.GameActionId == returnId);
            if (fumbleReturn != null)
            {
                return fumbleReturn.Distance;
            }

            var kickoffReturn = playStatistics.KickoffReturns?.FirstOrDefault(x => x.GameActionId == returnId);
            if (kickoffReturn != null)
            {
                return kickoffReturn.Distance;
            }

            var puntReturn = playStatistics.PuntReturns?.FirstOrDefault(x => x.GameActionId == returnId);
            if (puntReturn != null)
            {
                return puntReturn.Distance;
            }

            var miscellaneous = playStatistics.Miscellaneous?.FirstOrDefault();
            return miscellaneous?.Yards ?? 0;
        }
    }
}
