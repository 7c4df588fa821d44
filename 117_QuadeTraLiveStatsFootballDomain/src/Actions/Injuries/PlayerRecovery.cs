/*
 * A recovery that follows an injury. It has no team or player of its own and takes both from the
 * Injury it holds.
 */
using QuadeTra.LiveStats.Football.Domain.Clocks;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Injury;
using GameTime = QuadeTra.LiveStats.Football.Domain.Clocks.GameTime;

namespace QuadeTra.LiveStats.Football.Domain.Actions.Injuries;

internal class PlayerRecovery : GameAction, IContainsPlayer, IEffect
{
    public Injury Injury { get; set; }
    /// <summary>
    /// Null while no injury is attached.
    /// </summary>
    public override Team Team => Injury?.Team;

    public PlayerRecovery(int id, GameTime gameTime, Injury injury) : base(id, gameTime)
    {
        Injury = injury;
    }

    public override Event CreateDeleteEvent(string fixtureId, DateTime deletedTimeUtc)
    {
        return CreateDeleteEvent<PlayerRecoveryDeletedEvent>(fixtureId, deletedTimeUtc);
    }

    public bool ContainsPlayer(TeamId teamId, int playerId)
    {
        // Without an injury, no player is contained.
        return Injury?.ContainsPlayer(teamId, playerId) ?? false;
    }

    public ICause? CausedAction { get; set; }
}
