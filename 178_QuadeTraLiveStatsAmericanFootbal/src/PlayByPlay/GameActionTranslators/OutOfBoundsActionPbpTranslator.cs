/*
 * Describes a ball carrier going out of bounds. Without a tackle it gives the out-of-bounds text
 * with the spot; when the action records a tackle, it gives a parenthesised list of tacklers
 * followed by the comma resource and the out-of-bounds phrase.
 */
using System.Linq;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayByPlay.GameActionTranslators
{
    using ActionLogs.Actions;
    using PlayByPlayMessageUtilities;
    using Properties;

    public class OutOfBoundsActionPbpTranslator : IGameActionPbpTranslator
    {
        private readonly IPlayByPlayMessageUtilities _utilities;

        public OutOfBoundsActionPbpTranslator(IPlayByPlayMessageUtilities utilities)
        {
            _utilities = utilities;
        }

        public PlayMessage Translate(GameAction action, PlayTranslationContext context)
        {
            if (!(action is OutOfBoundsAction outOfBoundsAction))
            {
                return PlayMessage.Empty;
            }

            var message = Resources.OutOfBoundsMessage;

            // Without a tackle the message carries the yard line and uses ", " as its separator
            // instead of a space.
            if (!outOfBoundsAction.Tackle)
            {
                return new PlayMessage($"{message} {string.Format(Resources.AtYardline, _utilities.FormatYardLine(((OutOfBoundsAction)action).YardLine, context, string.Empty))}", false, ", ");
            }

            var tacklerText = _utilities.GetTeamOrPlayerText(context.FixtureId, outOfBoundsAction.Tackler, outOfBoundsAction.TeamId, context.PlayerNameFormat);
            var secondPlayerText = _utilities.GetPlayerText(context.FixtureId, outOfBoundsAction.SecondTacklerId, context.PlayerNameFormat);
            var outOfBoundsMessage = Resources.Comma + " " + Resources.OutOfBoundsMessage;
            // Tackler names that format to null or empty are dropped, so one tackler gives (A) and
            // two give (A; B) before the appended out-of-bounds text.
            return new PlayMessage($"({string.Join("; ", new[] { tacklerText, secondPlayerText }.Where(x => !string.IsNullOrEmpty(x)))}){outOfBoundsMessage}", false, " ");
        }
    }
}
