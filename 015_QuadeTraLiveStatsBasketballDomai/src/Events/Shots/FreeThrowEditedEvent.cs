/*
 * Carries a complete set of free-throw values for the game action named by gameActionId: game
 * time, optional foul, position in a sequence of throws, team, player, result, set id, fast-break
 * flag and two optional scoring flags. Only gameTime is passed to Guard; the second constructor
 * stamps DateTime.UtcNow and names the last parameter fastBreak, keeping its default of false.
 */
using System;
using QuadeTra.LiveStats.Basketball.Domain.Commands;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.Shots
{
    public class FreeThrowEditedEvent : GameActionEvent
    {
        public GameActionTimeInfo GameTime { get; }

        public int? FoulId { get; }

        public int SequenceLength { get; }

        public TeamId TeamId { get; }

        /// <summary>
        /// A plain int, so every edited free throw names a player.
        /// </summary>
        public int PlayerId { get; }

        public bool Succeeded { get; }

        /// <summary>
        /// ShotSequenceNo, IsFastBreak and SetId have public setters, unlike the other properties,
        /// so they can be changed after the event is built.
        /// </summary>
        public int ShotSequenceNo { get; set; }

        public bool IsFastBreak { get; set; }

        public Guid SetId { get; set; }

        /// <summary>
        /// bool? here, while FreeThrowRegisteredEvent and FreeThrowInsertedEvent use plain bool, so
        /// an edit may leave this flag and PointsFromTurnover null.
        /// </summary>
        public bool? SecondChancePoints { get; }

        public bool? PointsFromTurnover { get; }

        public FreeThrowEditedEvent(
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
            bool? secondChancePoints,
            bool? pointsFromTurnover,
            bool isFastBreak = false)
            : base(fixtureId, utcEventTime, gameActionId)
        {
            // gameTime is the only argument passed to Guard; foulId may be null and every other
            // value is stored as given.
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

        public FreeThrowEditedEvent(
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
            bool? secondChancePoints,
            bool? pointsFromTurnover,
            bool fastBreak = false)
            : this(fixtureId, DateTime.UtcNow, gameActionId, gameTime, foulId, sequenceLength, shotSequenceNo, teamId, 
                playerId, succeeded, setId, secondChancePoints, pointsFromTurnover, fastBreak)
        {
        }
    }
}
