/*
 * Adds a player's identity to the shared counters: id, shirt number, names, and starter and
 * captain flags. Team and period box scores copy the roster with the copy constructor, so each box
 * score counts its own statistics for the same player. Offensive efficiency is derived here from
 * points, attempts and turnovers.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.BoxScore.Model
{
    public class PlayerEntry : Entry
    {
        public int Id { get; }

        public ShirtNumber ShirtNumber { get; internal set; }

        public string Name { get; internal set; }

        public string Surname { get; internal set; }

        public string InternationalName { get; internal set; }

        public string InternationalSurname { get; internal set; }

        public bool IsStarter { get; internal set; }

        public bool IsCaptain { get; internal set; }

        public PlayerEntry(int id, string shirtNo, string name, string surname, string internationalName, string internationalSurname, bool isCaptain)
        {
            Id = id;
            ShirtNumber = (ShirtNumber)shirtNo;
            Name = name;
            Surname = surname;
            InternationalName = internationalName;
            InternationalSurname = internationalSurname;
            IsCaptain = isCaptain;
        }

        /// <summary>
        /// Copies identity, captain and starter flags only; no statistic is copied, so the copy
        /// starts with every counter at zero.
        /// </summary>
        internal PlayerEntry(PlayerEntry entry)
        {
            Guard.ArgumentNotNull(entry, nameof(entry));
            Id = entry.Id;
            ShirtNumber = entry.ShirtNumber;
            Name = entry.Name;
            Surname = entry.Surname;
            InternationalName = entry.InternationalName;
            InternationalSurname = entry.InternationalSurname;
            IsCaptain = entry.IsCaptain;
            IsStarter = entry.IsStarter;
        }

        internal void CalculateOffensiveEfficiency()
        {
            OffensiveEfficiency = null;
            // Stays null whenever there are no shot attempts and no turnovers.
            if ((FreeThrows.AttemptedShotsCount / 2.0) + TwoPointShots.AttemptedPointsCount + ThreePointShots.AttemptedPointsCount + TurnoversCount == 0)
            {
                return;
            }

            // Divides points by half the free-throw attempts plus attempted two- and three-point
            // totals plus turnovers; e.g. 20 points, 4 free-throw attempts, 10 attempted two
            // points, 6 attempted three points and 3 turnovers give 20 / (2 + 10 + 6 + 3) ≈ 0.95.
            OffensiveEfficiency = Points / ((FreeThrows.AttemptedShotsCount / 2.0) + TwoPointShots.AttemptedPointsCount + ThreePointShots.AttemptedPointsCount + TurnoversCount);
        }
    }
}
