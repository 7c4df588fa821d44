/*
 * Carries the full replacement state of an existing free-throw game action, including its foul
 * link, its sequence number and length, and its set id. gameTime is guarded before any assignment.
 * Both constructors end in the full one; the shorter one stamps DateTime.UtcNow and forwards its
 * fastBreak parameter as isFastBreak.
 */
using System;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Shots
{
    public class FreeThrowEditedEvent : GameActionEvent
    {
        public GameActionTimeInfo GameTime { get; }

        /// <summary>
        /// This is nullable, so a free throw can be edited without a foul reference.
        /// </summary>
        public int? FoulId { get; }

        public int SequenceLength { get; }

        /// <summary>
        /// ShotSequenceNo, IsFastBreak and SetId have public setters. Unlike the other properties,
        /// they can change after construction.
        /// </summary>
        public int ShotSequenceNo { get; set; }

        public TeamId TeamId { get; }

        public int PlayerId { get; }

        public bool Succeeded { get; }

        public bool IsFastBreak { get; set; }

        public Guid SetId { get; set; }

        public bool? SecondChancePoints { get; }

        public bool? PointsFromTurnover { get; }

        /// <summary>
        /// isFastBreak comes last and defaults to false. Positional callers must therefore pass
        /// setId and both nullable flags before it.
        /// </summary>
        public FreeThrowEditedEvent(string fixtureId, DateTime utcEventTime, int gameActionId, GameActionTimeInfo gameTime, int? foulId, int sequenceLength, int shotSequenceNo, TeamId teamId, int playerId, bool succeeded,
            Guid setId, bool? secondChancePoints, bool? pointsFromTurnover, bool isFastBreak = false)
            : base(fixtureId, utcEventTime, gameActionId)
        {
            Guard.ArgumentNotNull(gameTime, nameof(gameTime));

            GameTime = gameTime;
            FoulId = foulId;
            SequenceLength = sequenceLength;
            TeamId = teamId;
            PlayerId = playerId;
            Succeeded = succeeded;
            ShotSequenceNo = shotSequenceNo;
            IsFastBreak = isFastBreak;
            SecondChancePoints = secondChancePoints;
            PointsFromTurnover = pointsFromTurnover;
            SetId = setId;
        }
        public FreeThrowEditedEvent(string fixtureId, int gameActionId, GameActionTimeInfo gameTime, int? foulId, int sequenceLength, int shotSequenceNo, TeamId teamId, int playerId, bool succeeded,
            Guid setId, bool? secondChancePoints, bool? pointsFromTurnover, bool fastBreak = false)
            : this(fixtureId, DateTime.UtcNow, gameActionId, gameTime, foulId, sequenceLength, shotSequenceNo, teamId, playerId, succeeded, setId, secondChancePoints, pointsFromTurnover, fastBreak)
        {
        }
    }
}
