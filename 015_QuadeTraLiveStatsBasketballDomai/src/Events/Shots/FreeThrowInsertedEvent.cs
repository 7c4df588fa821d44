/*
 * ShotInsertedEvent for a free throw, adding an optional foul id, a sequence number, a sequence
 * length and a set id to the shot data the base holds. The main constructor passes position, game
 * time, team, player, result and the scoring flags to ShotInsertedEvent before its own body runs.
 */
using System;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.Shots
{
    public class FreeThrowInsertedEvent : ShotInsertedEvent
    {
        public int? FoulId { get; }

        public int ShotSequenceNo { get; }

        public int SequenceLength { get; }

        public Guid SetId { get; }

        public FreeThrowInsertedEvent(
            string fixtureId,
            DateTime utcEventTime,
            int gameActionId,
            GameActionRelativePosition position,
            GameActionTimeInfo gameTime,
            int? foulId,
            int sequenceLength,
            int shotSequenceNo,
            TeamId teamId,
            int? playerId,
            bool succeeded,
            bool secondChancePoints,
            bool isFastBreak,
            Guid setId,
            bool pointsFromTurnover = false)
            : base(fixtureId, utcEventTime, gameActionId, position, gameTime, teamId, playerId, succeeded, secondChancePoints, isFastBreak, pointsFromTurnover)
        {
            // Repeats the gameTime check that ShotInsertedEvent's constructor has already made.
            Guard.ArgumentNotNull(gameTime, nameof(gameTime));
            FoulId = foulId;
            SequenceLength = sequenceLength;
            ShotSequenceNo = shotSequenceNo;
            SetId = setId;
        }

        /// <summary>
        /// Reorders parameters: setId comes before the flags here but after them in the main
        /// constructor, and playerId is a plain int that widens to int? when passed on. The three
        /// flags default to false and the event time is DateTime.UtcNow.
        /// </summary>
        public FreeThrowInsertedEvent(
            string fixtureId,
            int gameActionId,
            GameActionRelativePosition position,
            GameActionTimeInfo gameTime,
            int? foulId,
            int sequenceLength,
            int shotSequenceNo,
            TeamId teamId,
            int playerId,
            bool succeeded,
            Guid setId,
            bool secondChancePoints = false,
            bool isFastBreak = false,
            bool pointsFromTurnover = false)
            : this(fixtureId, DateTime.UtcNow, gameActionId, position, gameTime, foulId, sequenceLength, shotSequenceNo,
                teamId, playerId, succeeded, secondChancePoints, isFastBreak, setId, pointsFromTurnover)
        {
        }
    }
}
