using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Core;
using System;

namespace QuadeTra.LiveStats.Basketball.BoxScore.Model
{
    public class PlayerEntry : Entry
    {
        public long Id { get; }
        public int Pno { get; }
        public ShirtNumber ShirtNumber { get; internal set; }
        public string Name { get; internal set; }
        public string Surname { get; internal set; }
        public string InternationalName { get; internal set; }
        public string InternationalSurname { get; internal set; }
        public bool IsStarter { get; internal set; }
        public bool IsCaptain { get; internal set; }
        public string Position { get; internal set; }

        /// <summary>
        /// Whether the player was either starter or provided side for substitution.
        /// Doesn't mean the player spent some time on court.
        /// </summary>
        public bool HasPlayed => PlayingTime > TimeSpan.Zero || WasSubbedIn || IsStarter;

        /// <summary>
        /// Whether the player was provided side for substitution and wasn't the starter.
        /// Doesn't mean the player spent some time on court.
        /// </summary>
        internal bool WasSubbedIn { get; set; }

        /// <summary>
        /// Indicates the level of disability for athletes participating in wheelchair basketball.
        /// The sport class is a range between 1 and 4.5,
        /// with decimal increments or .0 given based on the player’s level of disability and ability.
        /// </summary>
        public float? SportClass { get; set; }

        /// <summary>
        /// When the player first appeared on court.
        /// This one be updated when the sub in event message is received.
        /// </summary>
        public PeriodTime FirstAppearedOnCourtAt { get; set; }

        public PlayerEntry(
            long id,
            int pno,
            string shirtNo,
            string name,
            string surname,
            string internationalName,
            string internationalSurname,
            bool isStarter,
            bool isCaptain,
            string position,
            float? sportClass = null)
        {
            Id = id;
            Pno = pno;
            // The string is converted to ShirtNumber implicitly.
            ShirtNumber = shirtNo;
            Name = name;
            Surname = surname;
            InternationalName = internationalName;
            InternationalSurname = internationalSurname;
            IsStarter = isStarter;
            IsCaptain = isCaptain;
            Position = position;
            SportClass = sportClass;
        }

        /// <summary>
        /// Copies identity, flags, sport class and first appearance. WasSubbedIn is not copied and
        /// starts false.
        /// </summary>
        internal PlayerEntry(PlayerEntry entry)
        {
            Guard.ArgumentNotNull(entry, nameof(entry));

            Id = entry.Id;
            Pno = entry.Pno;
            ShirtNumber = entry.ShirtNumber;
            Name = entry.Name;
            Surname = entry.Surname;
            InternationalName = entry.InternationalName;
            InternationalSurname = entry.InternationalSurname;
            IsCaptain = entry.IsCaptain;
            IsStarter = entry.IsStarter;
            Position = entry.Position;
            FirstAppearedOnCourtAt = entry.FirstAppearedOnCourtAt;
            SportClass = entry.SportClass;
        }

        internal void CalculateOffensiveEfficiency()
        {
            // Free throws count as half a possession each. Example: 4 free throws, 6 two-point and
            // 3 three-point attempts and 2 turnovers give 2 + 6 + 3 + 2 = 13 possessions, and 20
            // points then give about 1.54.
            var possessions = FreeThrows.AttemptedShotsCount / 2d +
                              TwoPointShots.AttemptedShotsCount +
                              ThreePointShots.AttemptedShotsCount +
                              TurnoversCount;

            // A player with no attempts and no turnovers gets 0 instead of a division by zero. The
            // sum is built from halves and whole numbers, so the exact comparison holds.
            if (possessions.Equals(0d))
            {
                OffensiveEfficiency = 0.0d;
            }
            else
            {
                OffensiveEfficiency = Points / possessions;
            }
        }

        public void TrackSubstitutionIn(PeriodTime periodTime)
        {
            // Keeps the earliest time, so a later or repeated sub-in never moves it. The first
            // call always sets it.
            if (FirstAppearedOnCourtAt == null || periodTime < FirstAppearedOnCourtAt)
            {
                FirstAppearedOnCourtAt = periodTime;
            }
        }
    }
}
