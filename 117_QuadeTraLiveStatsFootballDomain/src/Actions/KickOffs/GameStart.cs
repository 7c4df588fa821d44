/*
 * The action that starts play, with the kick-off team. The constructor accepts any team, but
 * SetTeam rejects null.
 */
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Domain.Clocks;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;
using QuadeTra.LiveStats.Football.Domain.State;
using GameTime = QuadeTra.LiveStats.Football.Domain.Clocks.GameTime;

namespace QuadeTra.LiveStats.Football.Domain.Actions.KickOffs;

internal class GameStart : GameAction, IPhaseAction
{
    private Team team;

    public override Team Team => team;

    public GameStart(int id, GameTime gameTime, Team kickOffTeam) : base(id, gameTime)
    {
        team = kickOffTeam;
    }

    public void SetTeam(Team newTeam)
    {
        Guard.ArgumentNotNull(newTeam, nameof(newTeam));
        team = newTeam;
    }

    public override Event CreateDeleteEvent(string fixtureId, DateTime deletedTimeUtc)
    {
        // Built through initializers, with the current UTC time as the event time alongside the
        // given deletion time.
        return new PeriodStartDeletedEvent { FixtureId = fixtureId, GameActionId = Id, UtcEventTime = DateTime.UtcNow, DeletedTimeUtc = deletedTimeUtc};
    }
}
