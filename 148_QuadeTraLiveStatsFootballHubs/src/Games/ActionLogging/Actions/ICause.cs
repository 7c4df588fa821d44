/*
 * Internal contract for an action that may produce another, held as an object, a nullable id and a
 * team.
 */
namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions
{
    internal interface ICause
    {
        GameAction EffectAction { get; set; }
        int? EffectActionId { get; set; }
        TeamId TeamId { get; }
    }
}
