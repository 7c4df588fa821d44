/*
 * Formats a muff action as a message naming the player or team that muffed and the yard line where
 * it happened. Any other action type yields PlayMessage.Empty, and the context's last active
 * player is left unchanged.
 */
namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayByPlay.GameActionTranslators
{
    using ActionLogs.Actions;
    using PlayByPlayMessageUtilities;
    using Properties;

    public class MuffActionPbpTranslator : IGameActionPbpTranslator
    {
        private readonly IPlayByPlayMessageUtilities _utilities;

        public MuffActionPbpTranslator(IPlayByPlayMessageUtilities utilities)
        {
            _utilities = utilities;
        }

        public PlayMessage Translate(GameAction action, PlayTranslationContext context)
        {
            if (!(action is MuffAction muffAction))
            {
                return PlayMessage.Empty;
            }

            var actorText = _utilities.GetTeamOrPlayerText(context.FixtureId, muffAction.PlayerOrTeam, muffAction.TeamId, context.PlayerNameFormat);

            // The spot comes straight from the action's yard line, not from statistics or
            // neighbouring actions.
            var yardLine = _utilities.FormatYardLine(muffAction.YardLine, context, string.Empty);
            return new PlayMessage($"{string.Format(Resources.MuffMessage, string.Format(Resources.ByPlayer, actorText), string.Format(Resources.AtYardline, yardLine))}", false, " ");
        }
    }
}
