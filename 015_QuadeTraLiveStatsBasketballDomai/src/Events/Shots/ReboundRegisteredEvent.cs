using System;
using QuadeTra.LiveStats.Basketball.Domain.Commands;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.Shots
{
    /// <summary>
    /// Records a rebound following the shot identified by ShotId, entered by an official or added
    /// by the system.
    /// </summary>
    public class ReboundRegisteredEvent : GameActionEvent
    {
        public GameActionTimeInfo GameTime { get; }

        public int ShotId { get; }

        public TeamId TeamId { get; }

        public int? PlayerId { get; }

        /// <summary>
        /// If the ball is dead, or out of bounds, before the Rebound occurs,
        /// then the Rebound is denoted as a Dead Ball Rebound and no Player is credited.
        /// </summary>
        public bool IsDeadBall { get; }

        /// <summary>
        /// Records when the Rebound was automatically added by the System (rather than by an
        /// Official) after a Made Shot.
        /// </summary>
        public bool IsAddedBySystem { get; }

        public ReboundRegisteredEvent(
            string fixtureId,
            DateTime utcEventTime,
            int gameActionId,
            GameActionTimeInfo gameTime,
            int shotId,
            TeamId teamId,
            int? playerId = null,
            bool isDeadBall = false,
            bool isAddedBySystem = false)
            : base(fixtureId, utcEventTime, gameActionId)
        {
            // Only the game time is validated. The player may be null, for example on a dead ball.
            Guard.ArgumentNotNull(gameTime, nameof(gameTime));

            ShotId = shotId;
            GameTime = gameTime;
            TeamId = teamId;
            PlayerId = playerId;
            IsDeadBall = isDeadBall;
            IsAddedBySystem = isAddedBySystem;
        }

        /// <summary>
        /// The public official-entry overloads never set IsAddedBySystem. Only Automatic sets it.
        /// </summary>
        public ReboundRegisteredEvent(
            string fixtureId,
            int gameActionId,
            GameActionTimeInfo gameTime,
            int shotId,
            TeamId teamId,
            int? playerId = null,
            bool isDeadBall = false)
            : this(fixtureId, DateTime.UtcNow, gameActionId, gameTime, shotId, teamId, playerId, isDeadBall)
        {
        }

        /// <summary>
        /// Separates dead-ball calls from the optional playerId overload, giving a rebound with no
        /// player.
        /// </summary>
        public ReboundRegisteredEvent(
            string fixtureId,
            int gameActionId,
            GameActionTimeInfo gameTime,
            int shotId,
            TeamId teamId,
            bool isDeadBall)
            : this(fixtureId, gameActionId, gameTime, shotId, teamId, null, isDeadBall)
        {
        }

        /// <summary>
        /// Builds a system-added rebound with no credited player, stamped with the current UTC
        /// time.
        /// </summary>
        public static ReboundRegisteredEvent Automatic(
            string fixtureId,
            int gameActionId,
            GameActionTimeInfo gameTime,
            int shotId,
            TeamId teamId,
            bool isDeadBall)
        {
            return new ReboundRegisteredEvent(fixtureId, DateTime.UtcNow, gameActionId, gameTime, shotId, teamId, null,
                isDeadBall, isAddedBySystem: true);
        }
    }
} 
