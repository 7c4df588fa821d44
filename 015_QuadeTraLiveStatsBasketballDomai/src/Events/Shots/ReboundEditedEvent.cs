/*
 * Carries a full set of rebound values for the game action named by gameActionId: game time, the
 * shot id it follows, team, optional player and a dead-ball flag. Nothing is checked, unlike
 * ReboundRegisteredEvent, which passes gameTime to Guard.
 */
using System;
using QuadeTra.LiveStats.Basketball.Domain.Commands;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.Shots
{
    public class ReboundEditedEvent : GameActionEvent
    {
        public GameActionTimeInfo GameTime { get; }

        public int ShotId { get; }

        public TeamId TeamId { get; }

        public int? PlayerId { get; }

        public bool IsDeadBall { get; }

        public ReboundEditedEvent(
            string fixtureId,
            DateTime utcEventTime,
            int gameActionId,
            GameActionTimeInfo gameTime,
            int shotId,
            TeamId teamId,
            int? playerId,
            bool isDeadBall = false)
            : base(fixtureId, utcEventTime, gameActionId)
        {
            GameTime = gameTime;
            ShotId = shotId;
            TeamId = teamId;
            PlayerId = playerId;
            IsDeadBall = isDeadBall;
        }

        /// <summary>
        /// Stamps DateTime.UtcNow, and isDeadBall defaults to false in both constructors. This
        /// event has no IsAddedBySystem value, so it carries nothing for that flag of
        /// ReboundRegisteredEvent.
        /// </summary>
        public ReboundEditedEvent(
            string fixtureId,
            int gameActionId,
            GameActionTimeInfo gameTime,
            int shotId,
            TeamId teamId,
            int? playerId,
            bool isDeadBall = false)
            : this(fixtureId, DateTime.UtcNow, gameActionId, gameTime, shotId, teamId, playerId, isDeadBall)
        {
        }
    }
} 
