/*
 * Formats tacklers as a parenthesised list holding the primary tackler (a team or player) and an
 * optional second tackler. Empty names are dropped and the rest are joined by "; ". When the
 * tackle ended out of bounds, a comma, a space and the out-of-bounds text follow.
 */
using System.Linq;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayByPlay.PlayByPlayMessageUtilities;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayByPlay.GameActionTranslators
{
    using Resources = QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Properties.Resources;

    public class TackleActionPbpTranslator : IGameActionPbpTranslator
    {
        private readonly IPlayByPlayMessageUtilities _utilities;

        public TackleActionPbpTranslator(IPlayByPlayMessageUtilities utilities)
        {
            _utilities = utilities;
        }

        public PlayMessage Translate(GameAction action, PlayTranslationContext context)
        {
            if (!(action is TackleAction tackleAction))
            {
                return PlayMessage.Empty;
            }

            var tackler = _utilities.GetTeamOrPlayerText(context.FixtureId, tackleAction.Tackler, tackleAction.TeamId, context.PlayerNameFormat);
            var tackler2 = _utilities.GetPlayerText(context.FixtureId, tackleAction.SecondTacklerId, context.PlayerNameFormat);
            var isOutOfBounds = tackleAction.IsOutOfBounds ? Resources.Comma + " " + Resources.OutOfBoundsMessage : string.Empty;
            var messages = new [] { tackler , tackler2 };
            // With tacklers "A" and an empty second tackler this gives "(A)"; if both are empty
            // the result is still "()", with any out-of-bounds text appended.
            return new PlayMessage("(" + string.Join("; ", messages.Where(x => !string.IsNullOrEmpty(x))) + ")" + isOutOfBounds);
        }
    }
}
