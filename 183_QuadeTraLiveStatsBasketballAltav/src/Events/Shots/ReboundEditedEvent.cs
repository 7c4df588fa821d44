/*
 * Carries the replacement game time, linked shot, team and optional player for an existing rebound
 * game action. PlayerId is nullable, so a rebound can carry a team without a player. gameTime is
 * stored here without a null check. The shorter constructor stamps DateTime.UtcNow.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Shots
{
    public class ReboundEditedEvent : GameActionEvent
    {
        public GameActionTimeInfo GameTime { get; }

        public int ShotId { get; }

        public TeamId TeamId { get; }

        public int? PlayerId { get; }

        public ReboundEditedEvent(string fixtureId, DateTime utcEventTime, int gameActionId, GameActionTimeInfo gameTime, int shotId, TeamId teamId, int? playerId)
            : base(fixtureId, utcEventTime, gameActionId)
        {
            GameTime = gameTime;
            ShotId = shotId;
            TeamId = teamId;
            PlayerId = playerId;
        }

        public ReboundEditedEvent(string fixtureId, int gameActionId, GameActionTimeInfo gameTime, int shotId, TeamId teamId, int? playerId)
            : this(fixtureId, DateTime.UtcNow, gameActionId, gameTime, shotId, teamId, playerId)
        {
        }
    }
}
