/*
 * Wraps a player's info record for the start list, reading shirt number, captaincy and position
 * straight from it and deriving age and height once at construction. Season statistics come from a
 * separate record that may be null, in which case every Statistics value stays null.
 */
using System;
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.RestClients.DataContracts;
using QuadeTra.LiveStats.Core;
using NamesFormat = QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Printing.NamesFormat;
using UnitsConverter = QuadeTra.LiveStats.Basketball.Aggregators.Common.UnitsConverter;

namespace QuadeTra.LiveStats.Basketball.Altavel.ReportingService.StartList
{
    public class PlayerModel
    {
        private readonly PlayerInfoDto playerInfo;

        public string ShirtNumber => playerInfo.ShirtNumber;

        public bool IsCaptain => playerInfo.IsCaptain;

        public string PlayingPosition => playerInfo.Position;

        public decimal HeightInMeters { get; private set; }

        public int? AgeInYears { get; private set; }

        public Statistics Stats { get; }

        public PlayerModel(PlayerInfoDto player, CompetitionStatistics playerStatistics)
        {
            Guard.ArgumentNotNull(player, nameof(player));

            playerInfo = player;
            TryCalculateAge(player.Dob);
            TryCalculateHeightInMeters(player.Height);
            Stats = new Statistics(playerStatistics);
        }

        public string GetName(NamesFormat nameFormat)
        {
            return playerInfo.FullName(nameFormat);
        }

        /// <summary>
        /// Leaves AgeInYears null when the date of birth doesn't parse or lies in the future.
        /// </summary>
        private void TryCalculateAge(string dob)
        {
            if (!DateTime.TryParse(dob, out var birthDate))
            {
                return;
            }

            if (birthDate > DateTime.UtcNow)
            {
                return;
            }

            // The year difference drops by one when this year's birthday hasn't come yet, e.g.
            // born in June while today is in March.
            var age = DateTime.UtcNow.Year - birthDate.Year;
            if (birthDate.Month > DateTime.UtcNow.Month ||
                (birthDate.Month == DateTime.UtcNow.Month && birthDate.Day > DateTime.UtcNow.Day))
            {
                age--;
            }

            AgeInYears = age;
        }

        private void TryCalculateHeightInMeters(string height)
        {
            var heightInCentimeters = UnitsConverter.GetHeightInCentimeters(height);

            if (!heightInCentimeters.HasValue)
            {
                // A height that can't be converted is reported as zero rather than null.
                HeightInMeters = decimal.Zero;
                return;
            }

            // Centimeters to meters, e.g. 198 becomes 1.98.
            HeightInMeters = (decimal)heightInCentimeters.Value / 100;
        }
    }
}
