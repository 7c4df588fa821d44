/*
 * Registers a rebound as a new game action, linked to a shot by ShotId and credited to a team.
 * gameTime is passed to Guard.ArgumentNotNull before any property is set. The shorter constructor
 * stamps the current UTC time.
 */
using System;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Shots
{
    public class ReboundRegisteredEvent : GameActionEvent
    {
        public GameActionTimeInfo GameTime { get; }
        
        public int ShotId { get; }

        public TeamId TeamId { get; }

        /// <summary>
        /// Null leaves the rebound with a team but no player.
        /// </summary>
        public int? PlayerId { get; }

        public ReboundRegisteredEvent(string fixtureId, DateTime utcEventTime, int gameActionId, GameActionTimeInfo gameTime, int shotId, TeamId teamId, int? playerId)
            : base(fixtureId, utcEventTime, gameActionId)
        {
            Guard.ArgumentNotNull(gameTime, nameof(gameTime));
            
            ShotId = shotId;
            GameTime = gameTime;
            TeamId = teamId;
            PlayerId = playerId;
        }

        public ReboundRegisteredEvent(string fixtureId, int gameActionId, GameActionTimeInfo gameTime, int shotId, TeamId teamId, int? playerId)
            : this(fixtureId, DateTime.UtcNow, gameActionId, gameTime, shotId, teamId, playerId)
        {
        }
    }
}
