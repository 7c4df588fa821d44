/*
 * Registers a new free throw. It extends the game time, team, result and scoring flags held by
 * ShotRegisteredEvent with a foul link, sequence position, player, fast-break flag and set id. The
 * base constructor has already guarded gameTime and stored its share before these fields are set.
 */
using System;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Shots
{
    public class FreeThrowRegisteredEvent : ShotRegisteredEvent
    {
        public int? FoulId { get; }

        public int ShotSequenceNo { get; }

        public int SequenceLength { get; }

        /// <summary>
        /// These are declared here because ShotRegisteredEvent, unlike ShotInsertedEvent, has no
        /// PlayerId or IsFastBreak.
        /// </summary>
        public int PlayerId { get; }

        public bool IsFastBreak { get; }

        public Guid SetId { get;  }

        /// <summary>
        /// The optional flags come in the order secondChancePoints, pointsFromTurnover,
        /// isFastBreak. That order differs from FreeThrowInsertedEvent, so named arguments avoid
        /// swapping them.
        /// </summary>
        public FreeThrowRegisteredEvent(string fixtureId, DateTime utcEventTime, int gameActionId, GameActionTimeInfo gameTime, int? foulId, int sequenceLength, int shotSequenceNo, TeamId teamId, int playerId, bool succeeded,
            Guid setId, bool secondChancePoints = false, bool pointsFromTurnover = false, bool isFastBreak = false)
            : base(fixtureId, utcEventTime, gameActionId, gameTime, teamId, succeeded, secondChancePoints, pointsFromTurnover)
        {
            Guard.ArgumentNotNull(gameTime, nameof(gameTime));

            FoulId = foulId;
            ShotSequenceNo = shotSequenceNo;
            SequenceLength = sequenceLength;
            PlayerId = playerId;
            IsFastBreak = isFastBreak;
            SetId = setId;
        }

        public FreeThrowRegisteredEvent(string fixtureId, int gameActionId, GameActionTimeInfo gameTime, int? foulId, int sequenceLength, int shotSequenceNo, 
            TeamId teamId, int playerId, bool succeeded, Guid setId, bool secondChancePoints = false, bool pointsFromTurnover = false, bool isFastBreak = false)
            : this(fixtureId, DateTime.UtcNow, gameActionId, gameTime, foulId, sequenceLength, shotSequenceNo, teamId, playerId, succeeded, setId, secondChancePoints, pointsFromTurnover, isFastBreak)
        {
        }
    }
}
