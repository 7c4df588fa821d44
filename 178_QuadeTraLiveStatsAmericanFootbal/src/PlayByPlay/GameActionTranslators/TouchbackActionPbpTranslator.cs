/*
 * Emits the fixed touchback text for whatever action it receives, with no type check, using false
 * and the ", " separator.
 */
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayByPlay.GameActionTranslators
{
    using Resources = QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Properties.Resources;

    public class TouchbackActionPbpTranslator :IGameActionPbpTranslator
    {
        public PlayMessage Translate(GameAction action, PlayTranslationContext context)
        {
            return new PlayMessage(Resources.Touchback, false, ", ");
        }
    }
}
