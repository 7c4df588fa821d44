/*
 * Declares the contract that turns one game action, read with its play translation context, into a
 * play message.
 */
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayByPlay.GameActionTranslators
{
    public interface IGameActionPbpTranslator
    {
        PlayMessage Translate(GameAction action, PlayTranslationContext context);
    }
}
