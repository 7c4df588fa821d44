/*
 * Carries a complete set of field-goal values for the game action named by gameActionId: game
 * time, team, optional player, result, fast-break flag, court location, shot type and two optional
 * scoring flags. The main constructor stores everything without checks; the other two overloads
 * stamp DateTime.UtcNow and differ only in whether the last two flags are bool? or bool.
 */
using System;
using QuadeTra.LiveStats.Basketball.Domain.Commands;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.Shots
{
    public class FieldGoalEditedEvent : GameActionEvent
    {
        public GameActionTimeInfo GameTime { get; }

        public TeamId TeamId { get; }

        /// <summary>
        /// Nullable, so an edited field goal can leave the player unset.
        /// </summary>
        public int? PlayerId { get; }

        public bool Succeeded { get; }

        public bool IsFastBreak { get; }
        
        public CourtLocationInfo Location { get; }

        public ShotType ShotType { get; }

        /// <summary>
        /// bool? lets a caller give no value for this flag and PointsFromTurnover; null can reach
        /// them only through the main or the second constructor.
        /// </summary>
        public bool? SecondChancePoints { get; }

        public bool? PointsFromTurnover { get; }

        /// <summary>
        /// Nothing is checked here: gameTime, location and teamId are stored as given, unlike
        /// FieldGoalInsertedEvent, which guards gameTime and location.
        /// </summary>
        public FieldGoalEditedEvent(string fixtureId, DateTime utcEventTime, int gameActionId, GameActionTimeInfo gameTime, TeamId teamId, int? playerId,
            bool succeeded, bool isFastBreak, CourtLocationInfo location, ShotType shotType, bool? secondChancePoints, bool? pointsFromTurnover)
            : base(fixtureId, utcEventTime, gameActionId)
        {
            GameTime = gameTime;
            TeamId = teamId;
            PlayerId = playerId;
            Succeeded = succeeded;
            IsFastBreak = isFastBreak;
            Location = location;
            ShotType = shotType;
            SecondChancePoints = secondChancePoints;
            PointsFromTurnover = pointsFromTurnover;
        }

        public FieldGoalEditedEvent(
            string fixtureId, 
            int gameActionId, 
            GameActionTimeInfo gameTime, 
            TeamId teamId, 
            int? playerId,
            bool succeeded, 
            bool isFastBreak, 
            CourtLocationInfo location, 
            ShotType shotType, 
            bool? secondChancePoints, 
            bool? pointsFromTurnover)
            : this(fixtureId, DateTime.UtcNow, gameActionId, gameTime, teamId, playerId, succeeded, isFastBreak, 
                location, shotType, secondChancePoints, pointsFromTurnover)
        {
        }

        /// <summary>
        /// Takes plain bool for the last two flags, which convert implicitly to bool? when passed
        /// on, so events built here never hold null there. With plain bool arguments the compiler
        /// picks this overload over the bool? one, because an identity conversion is the better
        /// match.
        /// </summary>
        public FieldGoalEditedEvent(
            string fixtureId,
            int gameActionId,
            GameActionTimeInfo gameTime,
            TeamId teamId,
            int? playerId,
            bool succeeded,
            bool isFastBreak,
            CourtLocationInfo location,
            ShotType shotType,
            bool secondChancePoints,
            bool pointsFromTurnover)
            : this(fixtureId, DateTime.UtcNow, gameActionId, gameTime, teamId, playerId, succeeded, isFastBreak,
                location, shotType, secondChancePoints, pointsFromTurnover)
        {
        }
    }
}
