/*
 * Formats a recovery message with the recovering team's short code, the player or team, and the
 * spot where the ball was recovered.
 */
namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayByPlay.GameActionTranslators
{
    using ActionLogs.Actions;
    using PlayByPlayMessageUtilities;
    using Properties;

    public class RecoverActionPbpTranslator : IGameActionPbpTranslator
    {
        private readonly IPlayByPlayMessageUtilities _utilities;

        public RecoverActionPbpTranslator(IPlayByPlayMessageUtilities utilities)
        {
            _utilities = utilities;
        }

        public PlayMessage Translate(GameAction action, PlayTranslationContext context)
        {
            if (!(action is RecoverAction recoverAction))
            {
                return PlayMessage.Empty;
            }

            // Both stay empty when the action has no team, so the template is filled with blanks
            // and only the yard line carries information.
            var teamText = string.Empty;
            var actorText = string.Empty;
            var yardLine = _utilities.FormatYardLine(recoverAction.YardLine, context, string.Empty);

            // Without a team id no player or team can be resolved, and the last active player is
            // left unchanged.
            if (!recoverAction.TeamId.HasValue)
            {
                return new PlayMessage($"{string.Format(Resources.RecoveryMessage, teamText, actorText, string.Format(Resources.AtYardline, yardLine))}", false, " ");
            }

            teamText = context.GetTeamShortCodeForReport(recoverAction.TeamId.Value);
            actorText = _utilities.GetTeamOrPlayerText(context.FixtureId, recoverAction.PlayerOrTeam, recoverAction.TeamId.Value, context.PlayerNameFormat);
            // The recovering player or team becomes the last active player under the recovering
            // team's id.
            context.SetLastActivePlayer(actorText, recoverAction.TeamId.Value);

            return new PlayMessage($"{string.Format(Resources.RecoveryMessage, teamText, actorText, string.Format(Resources.AtYardline, yardLine))}", false, " ");
        }
    }
}
