/*
 * Turns a fair catch action into one sentence naming the player or team that made the catch and
 * the yard line where it was made; any other action gives an empty message.
 */
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayByPlay.PlayByPlayMessageUtilities;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Properties;
using PlayMessage = QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayByPlay.PlayMessage;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayByPlay.GameActionTranslators
{
    using Resources = QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Properties.Resources;

    public class FairCatchActionPbpTranslator : IGameActionPbpTranslator
    {
        private readonly IPlayByPlayMessageUtilities _utilities;

        public FairCatchActionPbpTranslator(IPlayByPlayMessageUtilities utilities)
        {
            _utilities = utilities;
        }

        public PlayMessage Translate(GameAction action, PlayTranslationContext context)
        {
            if (!(action is FairCatchAction fairCatchAction))
            {
                return PlayMessage.Empty;
            }

            // PlayerOrTeam decides whether the team name or the player name is used. A null value
            // gives empty text, so the sentence still formats with an empty name slot.
            var playerOrTeam = _utilities.GetTeamOrPlayerText(context.FixtureId, fairCatchAction.PlayerOrTeam, fairCatchAction.TeamId, context.PlayerNameFormat);
            var yardLineText = _utilities.FormatYardLine(fairCatchAction.YardLine, context);

            return new PlayMessage(string.Format(Resources.FairCatchMessage, string.Format(Resources.ByPlayer, playerOrTeam), string.Format(Resources.AtYardline, yardLineText)));
        }
    }
}
