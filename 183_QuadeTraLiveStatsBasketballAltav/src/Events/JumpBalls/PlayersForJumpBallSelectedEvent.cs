/*
 * Records the two players chosen for a jump ball, one per team. It derives from Event rather than
 * GameActionEvent, so it has no game action id and takes an explicit time.
 */
using System;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.JumpBalls
{
    public class PlayersForJumpBallSelectedEvent : Event
    {
        public int Team1PlayerId { get; }

        public int Team2PlayerId { get; }

        public PlayersForJumpBallSelectedEvent(string fixtureId, DateTime utcEventTime, int team1PlayerId, int team2PlayerId)
            : base(fixtureId, utcEventTime)
        {
            Team1PlayerId = team1PlayerId;
            Team2PlayerId = team2PlayerId;
        }
    }
}
