/*
 * Converts domain setup models into the aggregator's own game-setup models, with one overloaded
 * Translate for each source type; each overload returns null for a null input. Larger models are
 * built by calling the narrower overloads: a team takes in its staff and its two records, a player
 * its statistics, a formation its placements, and each placement its point. The overload is chosen
 * by the compile-time type of the argument, including when it is passed as a method group to
 * Select.
 */
using System.Linq;

namespace QuadeTra.LiveStats.Football.Aggregators.GameSetup.Models.Translators
{
    using System;
    using DomainModels = Domain.Events.Setup.Models;

    public static class EventTranslator
    {
        /// <summary>
        /// Copies the match details field by field; a missing attendance becomes the type's
        /// default, zero for a number, while the other fields pass through unchanged.
        /// </summary>
        public static GameDetails Translate(DomainModels.GameDetails dto)
        {
            if (dto is null)
            {
                return null;
            }

            return new GameDetails
            {
                MatchId = dto.MatchId,
                ExternalId = dto.ExternalId,
                Attendance = dto.Attendance.GetValueOrDefault(),
                City = dto.City,
                CompetitionName = dto.CompetitionName,
                Country = dto.Country,
                Number = dto.Number,
                Pitch = dto.Pitch,
                ScheduledOn = dto.ScheduledOn,
                TimeZoneOffsetFromUtc = dto.TimeZoneOffsetFromUtc,
                Venue = dto.Venue,
                IsConferenceGame = dto.IsConferenceGame,
                IsNeutralVenue = dto.IsNeutralVenue,
                WeatherCondition = dto.WeatherCondition,
                Temperature = dto.Temperature
            };
        }

        /// <summary>
        /// Copies the rules field for field; the source's WarmUpTime goes into WarmupTime.
        /// </summary>
        public static GameSetup.Models.Rules Translate(DomainModels.Rules dto)
        {
            if (dto is null)
            {
                return null;
            }

            return new GameSetup.Models.Rules
            {
                CanGameGoToExtraTime = dto.CanGameGoToExtraTime,
                CanUsePenaltyShootOuts = dto.CanUsePenaltyShootOuts,
                EfficiencyFormula = dto.EfficiencyFormula,
                ExtraTimeHalfLength = dto.ExtraTimeHalfLength,
                HalfLength = dto.HalfLength,
                HalfTimeBreakLength = dto.HalfTimeBreakLength,
                NumberOfHalves = dto.NumberOfHalves,
                NumberOfPlayersOnField = dto.NumberOfPlayersOnField,
                SinBinTime = dto.SinBinTime,
                WarmupTime = dto.WarmUpTime,
                IsClockRunningDownwards = dto.IsClockRunningDownwards,
                IsGoldenGoalEnabled = dto.IsGoldenGoalEnabled
            };
        }

        /// <summary>
        /// A null staff list stays null, and null entries in the list become null elements. A
        /// missing statistics block falls back to the shared TeamRecord.Zero, so neither record on
        /// the result is ever null.
        /// </summary>
        public static Team Translate(DomainModels.TeamDetails dto)
        {
            if (dto is null)
            {
                return null;
            }

            return new Team
            {
                DwhTeamId = dto.DwhTeamId,
                ExternalId = dto.ExternalId,
                LongTeamCode = dto.LongTeamCode,
                Name = dto.Name,
                ShortName = dto.ShortName,
                ShortTeamCode = dto.ShortTeamCode,
                Staff = dto.Staff?.Select(Translate).ToArray(),
                TeamAdvantage = dto.TeamAdvantage,
                CompetitionRecord = Translate(dto.CompetitionStatistics) ?? TeamRecord.Zero,
                ConferenceRecord = Translate(dto.ConferenceStatistics) ?? TeamRecord.Zero
            };
        }

        /// <summary>
        /// DateOfBirth is not assigned here, so Age on the result reads null until the date is set
        /// through its setter.
        /// </summary>
        public static Staff Translate(DomainModels.Staff dto)
        {
            if (dto is null)
            {
                return null;
            }

            return new Staff
            {
                Type = dto.Type,
                Id = dto.Id,
                IsActive = dto.IsActive,
                Name = dto.Name,
                NationalityCodeIoc = dto.NationalityCodeIoc,
                PersonId = dto.PersonId,
                Surname = dto.Surname,
                InternationalName = dto.InternationalName,
                InternationalSurname = dto.InternationalSurname,
                NickName = dto.NickName
            };
        }

        /// <summary>
        /// A missing shirt number or nationality code becomes an empty string. IsGoalkeeper comes
        /// from Position, so a null or non-goalkeeper position gives false.
        /// </summary>
        public static Player Translate(DomainModels.Player dto)
        {
            if (dto is null)
            {
                return null;
            }

            // CompetitionStatistics stays null when the source has none, and DateOfBirth is not
            // copied.
            return new Player
            {
                Id = dto.Id,
                Number = dto.PlayingNumber ?? string.Empty,
                Name = dto.Name,
                PersonId = dto.PersonId,
                Surname = dto.Surname,
                InternationalName = dto.InternationalName,
                InternationalSurname = dto.InternationalSurname,
                NickName = dto.NickName,
                IsCaptain = dto.IsCaptain,
                IsGoalkeeper = dto.Position == DomainModels.PlayingPosition.GoalKeeper,
                Position = dto.Position,
                IsStarter = dto.IsStarter,
                IsActive = dto.IsActive,
                NationalityCodeIoc = dto.NationalityCodeIoc ?? string.Empty,
                CompetitionStatistics = Translate(dto.CompetitionStatistics)
            };
        }

        /// <summary>
        /// Copies the same person fields as the staff overload plus the official's type, without
        /// the empty-string defaults used for players.
        /// </summary>
        public static Official Translate(DomainModels.Official dto)
        {
            if (dto is null)
            {
                return null;
            }

            return new Official
            {
                Type = dto.Type,
                Id = dto.Id,
                IsActive = dto.IsActive,
                Name = dto.Name,
                NationalityCodeIoc = dto.NationalityCodeIoc,
                PersonId = dto.PersonId,
                Surname = dto.Surname,
                InternationalName = dto.InternationalName,
                InternationalSurname = dto.InternationalSurname,
                NickName = dto.NickName
            };
        }

        /// <summary>
        /// dto.PlayerLocations must not be null, because Enumerable.Select throws
        /// ArgumentNullException on a null source; null entries in it become null elements.
        /// </summary>
        public static TeamFormation Translate(DomainModels.TeamFormation dto)
        {
            if (dto is null)
            {
                return null;
            }

            return new TeamFormation
            {
                Name = dto.Name,
                PlayerLocations = dto.PlayerLocations.Select(Translate).ToArray()
            };
        }

        /// <summary>
        /// A null source point gives a null Location, not a default one.
        /// </summary>
        public static PlayerFormationLocation Translate(DomainModels.PlayerFormationLocation dto)
        {
            if (dto is null)
            {
                return null;
            }

            return new PlayerFormationLocation
            {
                Location = Translate(dto.Location),
                PlayerId = dto.PlayerId,
                Position = dto.Position
            };
        }

        /// <summary>
        /// Rebuilds the point from its X and Y values.
        /// </summary>
        public static Location Translate(Domain.Events.Location dto)
        {
            if (dto is null)
            {
                return null;
            }

            return new Location(dto.X, dto.Y);
        }

        /// <summary>
        /// Returns null rather than TeamRecord.Zero, so that the team overload can apply its own
        /// fallback.
        /// </summary>
        private static TeamRecord Translate(DomainModels.TeamStatistics dto)
        {
            if (dto is null)
            {
                return null;
            }

            return new TeamRecord(dto.Wins, dto.Losses, dto.Draws);
        }

        /// <summary>
        /// Copies the seven counters one to one; unlike team records, a missing block stays null on
        /// the player.
        /// </summary>
        private static Statistics Translate(DomainModels.Statistics dto)
        {
            if (dto is null)
            {
                return null;
            }

            return new Statistics
            {
                Goals = dto.Goals,
                Draws = dto.Draws,
                Losses = dto.Losses,
                Wins = dto.Wins,
                DrawsAsGk = dto.DrawsAsGk,
                LossesAsGk = dto.LossesAsGk,
                WinsAsGk = dto.WinsAsGk
            };
        }
    }
}
