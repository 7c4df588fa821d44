/*
 * Turns a fumble action into a sentence naming who fumbled and where, adding who forced it when
 * that player is known. The fumbler is not read from the action but from the context's last active
 * player for the fumbling team. The name is whatever SetLastActivePlayer last stored for that
 * team, or null if nothing was stored.
 */
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayByPlay.PlayByPlayMessageUtilities;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Properties;
using PlayMessage = QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayByPlay.PlayMessage;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayByPlay.GameActionTranslators
{
    using Resources = QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Properties.Resources;

    public class FumbleActionPbpTranslator : IGameActionPbpTranslator
    {
        private readonly IPlayByPlayMessageUtilities _utilities;

        public FumbleActionPbpTranslator(IPlayByPlayMessageUtilities utilities)
        {
            _utilities = utilities;
        }
        
        public PlayMessage Translate(GameAction action, PlayTranslationContext context)
        {
            if (!(action is FumbleAction fumbleAction))
            {
                return PlayMessage.Empty;
            }
            
            string playerOrTeam = context.GetLastActivePlayer(fumbleAction.TeamId);
            var yardLineText = _utilities.FormatYardLine(fumbleAction.YardLine, context);
            var playerForcedBy = _utilities.GetPlayerText(context.FixtureId, fumbleAction.ForcedByPlayerId, context.PlayerNameFormat);

            var message = string.Format(Resources.FumbledByMessage, string.Format(Resources.ByPlayer, playerOrTeam), string.Format(Resources.AtYardline, yardLineText));
            
            // A null or unknown forcing player gives empty text, so the forced-by clause is left
            // off entirely.
            if (!string.IsNullOrEmpty(playerForcedBy))
            {
                return new PlayMessage(message + string.Format(Resources.ForcedBy, string.Format(Resources.ByPlayer, playerForcedBy)));
            }

            return new PlayMessage(message);
        }
    }
}
