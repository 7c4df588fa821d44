/*
 * Inserts a free throw at a GameActionRelativePosition, adding a foul link, sequence number,
 * sequence length and set id to the shot data held by ShotInsertedEvent. The base constructor
 * guards gameTime first, and this constructor checks it again before its own assignments.
 */
using System;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Shots
{
    public class FreeThrowInsertedEvent : ShotInsertedEvent
    {
        public int? FoulId { get; }

        public int ShotSequenceNo { get; }

        public int SequenceLength { get; }

        public Guid SetId { get; }

        public FreeThrowInsertedEvent(string fixtureId, DateTime utcEventTime, int gameActionId, GameActionRelativePosition position, GameActionTimeInfo gameTime,
            int? foulId, int sequenceLength, int shotSequenceNo, TeamId teamId, int playerId, bool succeeded, bool secondChancePoints, bool isFastBreak, Guid setId, bool pointsFromTurnover = false)
            : base(fixtureId, utcEventTime, gameActionId, position, gameTime, teamId, playerId, succeeded, secondChancePoints, isFastBreak, pointsFromTurnover) 
        {
            Guard.ArgumentNotNull(gameTime, nameof(gameTime));

            FoulId = foulId;
            SequenceLength = sequenceLength;
            ShotSequenceNo = shotSequenceNo;
            SetId = setId;
        }

        /// <summary>
        /// Here setId comes before the three defaulted flags. The forwarding call moves it after
        /// isFastBreak to match the full constructor, in which only pointsFromTurnover is optional.
        /// </summary>
        public FreeThrowInsertedEvent(string fixtureId, int gameActionId, GameActionRelativePosition position, GameActionTimeInfo gameTime, int? foulId, 
            int sequenceLength, int shotSequenceNo, TeamId teamId, int playerId, bool succeeded, Guid setId, bool secondChancePoints = false, bool isFastBreak = false, 
            bool pointsFromTurnover = false)
            : this(fixtureId, DateTime.UtcNow, gameActionId, position, gameTime, foulId, sequenceLength, shotSequenceNo, teamId, playerId, succeeded, secondChancePoints, isFastBreak, setId, pointsFromTurnover)
        {
        }
    }
}
