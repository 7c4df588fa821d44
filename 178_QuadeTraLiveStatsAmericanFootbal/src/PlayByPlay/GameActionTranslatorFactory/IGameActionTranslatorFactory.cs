/*
 * Declares the lookup that picks a play-by-play translator for a game action; the chosen
 * translator then produces that action's play message.
 */
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayByPlay.GameActionTranslators;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayByPlay.GameActionTranslatorFactory
{
    public interface IGameActionTranslatorFactory
    {
        IGameActionPbpTranslator GetGameActionTranslator(GameAction gameAction);
    }
}
