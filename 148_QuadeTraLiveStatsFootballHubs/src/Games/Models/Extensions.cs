/*
 * Extension helpers that fill gaps in setup lists. Officials and staff are padded with an inactive
 * placeholder for each required type that has no entry, and a team is copied with its staff padded
 * the same way. Existing entries keep their order, and placeholders come after them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Configuration.FixtureConfiguration;
using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;
using QuadeTra.LiveStats.Football.Hubs.Games.Translators;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Models
{
    internal static class Extensions
    {
        /// <summary>
        /// Required types come from the fixture configuration, translated to the hub's
        /// OfficialType. Example: existing [type A] with required [A, B] gives [A, inactive B]. An
        /// existing official whose type is not required is still kept.
        /// </summary>
        public static Official[] AppendMissingOfficials(this Official[] existingOfficials, FixtureConfiguration fixtureConfiguration)
        {
            OfficialType[] requiredOfficialTypes = fixtureConfiguration.AvailableOfficialTypes
                .Select(EventTranslator.Translate)
                .ToArray();

            // A null array yields only placeholders, one inactive entry per required type.
            if (existingOfficials == null)
            {
                Official[] updatedOfficials = requiredOfficialTypes
                    .Select(type => new Official { OfficialType = type, IsActive = false })
                    .ToArray();

                return updatedOfficials;
            }

            List<Official> updatedOfficialList = new List<Official>();
            existingOfficials.ForEach(existing => updatedOfficialList.Add(existing));

            // Each required type is checked against every existing official. So a type listed
            // twice in the configuration and absent from the array gets two placeholders.
            requiredOfficialTypes
                .Where(type => existingOfficials.All(existing => existing.OfficialType != type))
                .ForEach(unasignedOfficialType =>
                    updatedOfficialList.Add(new Official { OfficialType = unasignedOfficialType, IsActive = false }));

            return updatedOfficialList.ToArray();
        }

        public static Staff[] AppendMissingStaff(this Staff[] existingStaff)
        {
            // Every StaffType enum value counts as required, in Enum.GetValues order.
            StaffType[] requiredStaffTypes = Enum.GetValues(typeof(StaffType)).Cast<StaffType>().ToArray();

            if (existingStaff == null)
            {
                Staff[] updatedStaff = requiredStaffTypes
                    .Select(type => new Staff { Type = type, IsActive = false })
                    .ToArray();

                return updatedStaff;
            }

            List<Staff> updatedStaffList = new List<Staff>();
            existingStaff.ForEach(existing => updatedStaffList.Add(existing));

            requiredStaffTypes
                .Where(type => existingStaff.All(existing => existing.Type != type))
                .ForEach(unassignedStaffType =>
                    updatedStaffList.Add(new Staff { Type = unassignedStaffType, IsActive = false }));

            return updatedStaffList.ToArray();
        }

        /// <summary>
        /// A shallow copy of the listed properties only. Reference members such as
        /// CompetitionStatistics are shared with the source, and any Team property not named here
        /// is not carried over. Staff is replaced by a padded array, and the source team is not
        /// modified. A null team throws NullReferenceException.
        /// </summary>
        public static Team CopyAndAppendMissingStaff(this Team team)
        {
            return new Team
            {
                DwhId = team.DwhId,
                ExternalId = team.ExternalId,
                Id = team.Id,
                Name = team.Name,
                ShortName = team.ShortName,
                ShortTeamCode = team.ShortTeamCode,
                LongTeamCode = team.LongTeamCode,
                PrimaryColor = team.PrimaryColor,
                SecondaryColor = team.SecondaryColor,
                Staff = AppendMissingStaff(team.Staff),
                AttackDirection = team.AttackDirection,
                SubstitutionsCompleted = team.SubstitutionsCompleted,
                RedCardsCount = team.RedCardsCount,
                YellowCardsCount = team.YellowCardsCount,
                CornersCount = team.CornersCount,
                IsExhibitionGame = team.IsExhibitionGame,
                TeamAdvantage = team.TeamAdvantage,
                CompetitionStatistics = team.CompetitionStatistics,
                ConferenceStatistics = team.ConferenceStatistics,
            };
        }

        [Obsolete("Refactor, eliminate.")]
        public static Team AddTeamIdIfMissing(this Team team, TeamId teamId)
        {
            if (team == null)
            {
                return null;
            }

            // An Id that casts to 0 counts as missing. The team is changed in place and the same
            // instance is returned; null passes through as null.
            if ((int)team.Id == 0)
            {
                team.Id = teamId;
            }

            return team;
        }
    }
}
