/*
 * Event recording the two players, one per team, chosen for a jump ball. Unlike the other
 * jump-ball events, it has no game action id and no UtcNow overload.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.JumpBalls
{
    public class PlayersForJumpBallSelectedEvent : QuadeTra.LiveStats.Domain.Events.Event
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
