/*
 * ShotRegisteredEvent for a newly registered free throw, adding foul id, sequence number and
 * length, player, fast-break flag and set id to the game time, team, result and scoring flags the
 * base keeps. Both constructors use the same parameter order; the second only supplies
 * DateTime.UtcNow.
 */
using System;
using QuadeTra.LiveStats.Basketball.Domain.Commands;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.Shots
{
    public class FreeThrowRegisteredEvent : ShotRegisteredEvent
    {
        public int? FoulId { get; }

        public int ShotSequenceNo { get; }

        public int SequenceLength { get; }

        /// <summary>
        /// A plain int, unlike the nullable player on FreeThrowInsertedEvent, so a registered free
        /// throw always names a player; it is declared here because ShotRegisteredEvent has no
        /// player property.
        /// </summary>
        public int PlayerId { get; }

        public bool IsFastBreak { get; }

        public Guid SetId { get; }

        public FreeThrowRegisteredEvent(
            string fixtureId,
            DateTime utcEventTime,
            int gameActionId,
            GameActionTimeInfo gameTime,
            int? foulId,
            int sequenceLength,
            int shotSequenceNo,
            TeamId teamId,
            int playerId,
            bool succeeded,
            Guid setId,
            bool secondChancePoints = false,
            bool pointsFromTurnover = false,
            bool isFastBreak = false)
            : base(fixtureId, utcEventTime, gameActionId, gameTime, teamId, succeeded, secondChancePoints, pointsFromTurnover)
        {
            // ShotRegisteredEvent has already applied this check to gameTime before this body
            // runs.
            Guard.ArgumentNotNull(gameTime, nameof(gameTime));
            FoulId = foulId;
            ShotSequenceNo = shotSequenceNo;
            SequenceLength = sequenceLength;
            PlayerId = playerId;
            IsFastBreak = isFastBreak;
            SetId = setId;
        }

        public FreeThrowRegisteredEvent(
            string fixtureId,
            int gameActionId,
            GameActionTimeInfo gameTime,
            int? foulId,
            int sequenceLength,
            int shotSequenceNo,
            TeamId teamId,
            int playerId,
            bool succeeded,
            Guid setId,
            bool secondChancePoints = false,
            bool pointsFromTurnover = false,
            bool isFastBreak = false)
            : this(fixtureId, DateTime.UtcNow, gameActionId, gameTime, foulId, sequenceLength, shotSequenceNo, teamId,
                playerId, succeeded, setId, secondChancePoints, pointsFromTurnover, isFastBreak)
        {
        }
    }
}
