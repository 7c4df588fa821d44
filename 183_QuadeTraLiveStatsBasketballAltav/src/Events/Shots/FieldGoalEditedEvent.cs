/*
 * Carries the full replacement state of an existing field-goal game action: game time, team,
 * player, result, fast-break flag, court location, shot type and two optional scoring flags. All
 * three constructors end in the first, and none checks arguments for null. The two shorter ones
 * stamp DateTime.UtcNow and differ only in whether the scoring flags are nullable.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Shots
{
    public class FieldGoalEditedEvent : GameActionEvent
    {
        public GameActionTimeInfo GameTime { get; }

        public TeamId TeamId { get; }

        public int PlayerId { get; }

        public bool Succeeded { get; }

        public bool IsFastBreak { get; }

        public CourtLocationInfo Location { get; }

        public ShotType ShotType { get; }

        /// <summary>
        /// These flags are nullable so that an edit can carry null for them. The plain-bool
        /// constructor always produces non-null values.
        /// </summary>
        public bool? SecondChancePoints { get; }

        public bool? PointsFromTurnover { get; }

        public FieldGoalEditedEvent(string fixtureId, DateTime utcEventTime, int gameActionId, GameActionTimeInfo gameTime, TeamId teamId, int playerId, bool succeeded, bool isFastBreak, CourtLocationInfo location, ShotType shotType, bool? secondChancePoints, bool? pointsFromTurnover)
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
        public FieldGoalEditedEvent(string fixtureId, int gameActionId, GameActionTimeInfo gameTime, TeamId teamId, int playerId, bool succeeded, bool isFastBreak, CourtLocationInfo location, ShotType shotType, bool? secondChancePoints, bool? pointsFromTurnover)
            : this(fixtureId, DateTime.UtcNow, gameActionId, gameTime, teamId, playerId, succeeded, isFastBreak, location, shotType, secondChancePoints, pointsFromTurnover)
        {
        }

        /// <summary>
        /// Overload resolution picks this constructor when both flags are plain bools, because bool
        /// to bool is an exact match while bool to bool? is a conversion. A null for either flag
        /// selects the bool? constructor instead. For example, (…, true, false) lands here and
        /// stores true and false as bool?.
        /// </summary>
        public FieldGoalEditedEvent(string fixtureId, int gameActionId, GameActionTimeInfo gameTime, TeamId teamId, int playerId, bool succeeded, bool isFastBreak, CourtLocationInfo location, ShotType shotType, bool secondChancePoints, bool pointsFromTurnover)
            : this(fixtureId, DateTime.UtcNow, gameActionId, gameTime, teamId, playerId, succeeded, isFastBreak, location, shotType, (bool?)secondChancePoints, (bool?)pointsFromTurnover)
        {
        }
    }
}
