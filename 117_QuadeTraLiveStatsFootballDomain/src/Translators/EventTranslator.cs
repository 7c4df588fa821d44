/*
 * Maps football domain setup and state objects to the event models published to consumers, and
 * maps event models back into domain objects. Almost every mapping is an overloaded Translate
 * extension method, so the compiler picks the direction from the argument type. Nested parts such
 * as statistics, periods, formation locations and staff go through private or public overloads of
 * the same name, which are also passed as method groups to Select. Most overloads turn a null
 * input into a null output. The class keeps no state, so the methods can be called in any order.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Domain.Actions;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;
using QuadeTra.LiveStats.Football.Domain.Events.Risks;
using QuadeTra.LiveStats.Football.Domain.Setup;
using QuadeTra.LiveStats.Football.Domain.State;
using QuadeTra.LiveStats.Football.Domain.State.Risks;
using Player = QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.Player;
using TeamFormation = QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.TeamFormation;

namespace QuadeTra.LiveStats.Football.Domain.Translators
{
    /// <summary>
    ///     Translates entities to event models
    /// </summary>
    internal static class EventTranslator
    {
        /// <summary>
        /// Has no null guard, so teamDetails and staff must both be non-null. Each staff member
        /// goes through the Staff overload picked by method group resolution, and the result is
        /// materialised with ToArray. The two statistics blocks map through the private
        /// TeamStatistics overload, so a missing block stays null in the event model.
        /// </summary>
        public static Events.Setup.Models.TeamDetails Translate(this TeamDetails teamDetails, ReadOnlySet<Staff> staff)
        {
            return new Events.Setup.Models.TeamDetails
            {
                DwhTeamId = teamDetails.DwhTeamId,
                ExternalId = teamDetails.ExternalId,
                Name = teamDetails.Name,
                ShortName = teamDetails.ShortName,
                ShortTeamCode = teamDetails.ShortTeamCode,
                LongTeamCode = teamDetails.LongTeamCode,
                Staff = staff.Select(Translate).ToArray(),
                PrimaryColor = teamDetails.PrimaryColor,
                SecondaryColor = teamDetails.SecondaryColor,
                IsExhibitionGame = teamDetails.IsExhibitionGame,
                TeamAdvantage = teamDetails.TeamAdvantage,
                CompetitionStatistics = Translate(teamDetails.CompetitionStatistics),
                ConferenceStatistics = Translate(teamDetails.ConferenceStatistics)
            };
        }

        /// <summary>
        /// Staff is not passed to the domain constructor. Callers get the staff set separately
        /// through TranslateStaff, which reads the same event model. A null event model yields null
        /// rather than an empty TeamDetails.
        /// </summary>
        public static TeamDetails Translate(this Events.Setup.Models.TeamDetails team)
        {
            return team != null
            ? new TeamDetails(
            team.DwhTeamId,
            team.ExternalId,
            team.Name,
            team.ShortName,
            team.ShortTeamCode,
            team.LongTeamCode,
            team.PrimaryColor,
            team.SecondaryColor,
            team.IsExhibitionGame,
            team.TeamAdvantage,
            Translate(team.CompetitionStatistics),
            Translate(team.ConferenceStatistics))
            : null;
        }

        /// <summary>
        /// Returns null for a null input, so teams without a competition or conference record
        /// serialise with that field empty. A record of 10 wins, 3 losses and 5 draws is copied
        /// field by field as the same three numbers.
        /// </summary>
        private static Events.Setup.Models.TeamStatistics Translate(TeamStatistics teamStatistics)
        {
            return teamStatistics == null
            ? null
            : new Events.Setup.Models.TeamStatistics
            {
                Wins = teamStatistics.Wins,
                Losses = teamStatistics.Losses,
                Draws = teamStatistics.Draws
            };
        }

        /// <summary>
        /// Inverse of the overload above. The constructor is positional, so the wins, losses, draws
        /// order must stay aligned with the TeamStatistics constructor.
        /// </summary>
        private static TeamStatistics Translate(Events.Setup.Models.TeamStatistics teamRecord)
        {
            return teamRecord != null
            ? new TeamStatistics(teamRecord.Wins, teamRecord.Losses, teamRecord.Draws)
            : null;
        }

        /// <summary>
        /// Returns an empty set, never null, when either the team or its Staff array is missing, so
        /// callers can iterate the result without checks. Each member is built by the public Staff
        /// overload, which trims Name and Surname.
        /// </summary>
        public static ReadOnlySet<Staff> TranslateStaff(Events.Setup.Models.TeamDetails team)
        {
            return team?.Staff != null
            ? new ReadOnlySet<Staff>(team.Staff.Select(Translate))
            : new ReadOnlySet<Staff>();
        }

        /// <summary>
        /// The period's Id is handed to the two-argument overload below as the phase, together with
        /// the elapsed clock time.
        /// </summary>
        public static Events.GameTime Translate(this Clocks.GameTime gameTime) =>
            Translate(gameTime.Period.Id, gameTime.Time);

        /// <summary>
        /// A null phase is translated to null, so the resulting GameTime can carry no phase while
        /// still holding the time.
        /// </summary>
        public static Events.GameTime Translate(this Domain.State.Phase phase, TimeSpan gameTime) =>
            new Events.GameTime(Translate(phase), gameTime);

        /// <summary>
        /// Copies the referenced action id and its order value; the reverse overload follows.
        /// </summary>
        public static Events.GameActionRelativePosition Translate(this Actions.GameActionRelativePosition value) =>
            new Events.GameActionRelativePosition(value.GameActionId, value.Order);

        public static Actions.GameActionRelativePosition Translate(this Events.GameActionRelativePosition value) =>
            new Actions.GameActionRelativePosition(value.GameActionId, value.Order);

        /// <summary>
        /// The null check keeps an absent pitch location absent instead of turning it into a point
        /// at 0,0.
        /// </summary>
        public static Events.Location Translate(this Location value) =>
            value == null ? null : new Events.Location(value.X, value.Y);

        public static Location Translate(this Events.Location value) =>
            value == null ? null : new Location(value.X, value.Y);

        /// <summary>
        /// Private because it is only reached through Rules.AvailablePeriods via Select. The period
        /// Id is converted with the Phase overloads, while StartTime and Length are copied
        /// unchanged.
        /// </summary>
        private static Events.Phases.Period Translate(Domain.State.Period value) =>
            value == null ? null : new Events.Phases.Period(Translate(value.Id), value.StartTime, value.Length);

        /// <summary>
        /// Public mirror of the private Period overload, so event periods can be rebuilt into
        /// domain periods elsewhere.
        /// </summary>
        public static Domain.State.Period Translate(this Events.Phases.Period value) =>
            value == null ? null : new Domain.State.Period(Translate(value.Id), value.StartTime, value.Length);

        /// <summary>
        /// Phase carries only its Number and Type, so both directions are one-to-one copies.
        /// </summary>
        public static Events.Phases.Phase Translate(this Domain.State.Phase value) =>
            value == null ? null : new Events.Phases.Phase(value.Number, value.Type);

        public static Domain.State.Phase Translate(this Events.Phases.Phase value) =>
            value == null ? null : new Domain.State.Phase(value.Number, value.Type);

        /// <summary>
        /// The only non-trivial field is TimeZoneOffsetFromUtc, which is computed rather than
        /// copied.
        /// </summary>
        public static Events.Setup.Models.GameDetails Translate(this GameDetails value)
        {
            if (value == null)
            {
                return null;
            }

            // ToLocalTime converts ScheduledOn into the server's local zone, treating an
            // unspecified kind as UTC. The DateTimeOffset constructor then takes the local offset
            // valid at that instant, daylight saving included. For example, a server in a UTC+1
            // zone with summer time produces +01:00 for a January kickoff and +02:00 for a July
            // kickoff.
            var timeZoneOffsetFromUtc = new DateTimeOffset(value.ScheduledOn.ToLocalTime()).Offset;
            return new Events.Setup.Models.GameDetails
            {
                MatchId = value.MatchId,
                ExternalId = value.ExternalId,
                Number = value.Number,
                CompetitionName = value.CompetitionName,
                ScheduledOn = value.ScheduledOn,
                TimeZoneOffsetFromUtc = timeZoneOffsetFromUtc,
                Country = value.Country,
                City = value.City,
                Venue = value.Venue,
                Pitch = value.Pitch,
                Attendance = value.Attendance,
                IsNeutralVenue = value.IsNeutralVenue,
                IsConferenceGame = value.IsConferenceGame,
                PitchCondition = value.PitchCondition,
                WeatherCondition = value.WeatherCondition,
                Temperature = value.Temperature,
                TemperatureUnit = value.TemperatureUnit
            };
        }

        /// <summary>
        /// TimeZoneOffsetFromUtc is not read back, since the forward mapping derives it again from
        /// ScheduledOn. The arguments are positional and their order differs from the event model,
        /// with PitchCondition before IsConferenceGame and MatchId and ExternalId late in the list,
        /// so edits must follow the GameDetails constructor exactly.
        /// </summary>
        public static GameDetails Translate(this Events.Setup.Models.GameDetails value) =>
            value == null ? null : new GameDetails(
            value.Number,
            value.CompetitionName,
            value.ScheduledOn,
            value.Country,
            value.City,
            value.Venue,
            value.Pitch,
            value.Attendance,
            value.IsNeutralVenue,
            value.PitchCondition,
            value.IsConferenceGame,
            value.MatchId,
            value.ExternalId,
            value.WeatherCondition,
            value.Temperature,
            value.TemperatureUnit);

        /// <summary>
        /// Copies every field one to one, including Type and DateOfBirth.
        /// </summary>
        public static Events.Setup.Models.Official Translate(this Official value)
        {
            return value == null ? null : new Events.Setup.Models.Official
            {
                Id = value.Id,
                PersonId = value.PersonId,
                Name = value.Name,
                Surname = value.Surname,
                InternationalName = value.InternationalName,
                InternationalSurname = value.InternationalSurname,
                NickName = value.NickName,
                ExternalId = value.ExternalId,
                NationalityCodeIoc = value.NationalityCodeIoc,
                IsActive = value.IsActive,
                Type = value.Type,
                DateOfBirth = value.DateOfBirth
            };
        }

        /// <summary>
        /// The domain constructor takes ExternalId third, right after PersonId, unlike the order of
        /// the event model's properties.
        /// </summary>
        public static Official Translate(this Events.Setup.Models.Official value)
            => value == null ? null : new Official(value.Id, value.PersonId, value.ExternalId, value.Name, value.Surname,
                value.InternationalName, value.InternationalSurname, value.NickName, value.NationalityCodeIoc,
                value.IsActive, value.Type, value.DateOfBirth);

        /// <summary>
        /// The event Person constructor takes ExternalId after NickName, while the domain Person
        /// constructor in the next overload takes it third. Swapping the two orders would silently
        /// put string values into the wrong parameters.
        /// </summary>
        public static Events.Setup.Models.Person Translate(this Person value)
            => value == null ? null : new Events.Setup.Models.Person(value.Id, value.PersonId, value.Name, value.Surname,
                value.InternationalName, value.InternationalSurname, value.NickName, value.ExternalId, value.NationalityCodeIoc,
                value.IsActive, value.DateOfBirth);

        public static Person Translate(this Events.Setup.Models.Person value)
            => value == null ? null : new Person(value.Id, value.PersonId, value.ExternalId, value.Name, value.Surname,
                value.InternationalName, value.InternationalSurname, value.NickName, value.NationalityCodeIoc,
                value.IsActive, value.DateOfBirth);

        /// <summary>
        /// Nested CompetitionStatistics maps through the private player Statistics overload, not
        /// the team one, because the types differ.
        /// </summary>
        public static Player Translate(this Domain.Setup.Player value) =>
            value == null ? null : new Player
            {
                Id = value.Id,
                PlayingNumber = value.PlayingNumber,
                PersonId = value.PersonId,
                Name = value.Name,
                Surname = value.Surname,
                InternationalName = value.InternationalName,
                InternationalSurname = value.InternationalSurname,
                NickName = value.NickName,
                NationalityCodeIoc = value.NationalityCodeIoc,
                ExternalId = value.ExternalId,
                Position = value.Position,
                IsCaptain = value.IsCaptain,
                IsActive = value.IsActive,
                IsStarter = value.IsStarter,
                CompetitionStatistics = Translate(value.CompetitionStatistics),
                DateOfBirth = value.DateOfBirth
            };

        /// <summary>
        /// PlayingNumber and Position sit after NationalityCodeIoc in the constructor, and
        /// DateOfBirth is last.
        /// </summary>
        public static Domain.Setup.Player Translate(this Player value) =>
            value == null ? null : new Domain.Setup.Player(
                value.Id,
                value.PersonId,
                value.ExternalId,
                value.Name,
                value.Surname,
                value.InternationalName,
                value.InternationalSurname,
                value.NickName,
                value.NationalityCodeIoc,
                value.PlayingNumber,
                value.Position,
                value.IsCaptain,
                value.IsActive,
                value.IsStarter,
                Translate(value.CompetitionStatistics),
                value.DateOfBirth);

        /// <summary>
        /// Maps goals, the overall win, loss and draw counts, and the separate counts recorded as
        /// goalkeeper. Named initialisers make the order of the fields irrelevant here.
        /// </summary>
        private static Events.Setup.Models.Statistics Translate(Domain.Setup.Statistics statistics)
        {
            if (statistics == null)
            {
                return null;
            }

            return new Events.Setup.Models.Statistics
            {
                Goals = statistics.Goals,
                Wins = statistics.Wins,
                Losses = statistics.Losses,
                Draws = statistics.Draws,
                DrawsAsGk = statistics.DrawsAsGk,
                LossesAsGk = statistics.LossesAsGk,
                WinsAsGk = statistics.WinsAsGk
            };
        }

        /// <summary>
        /// Here order matters: the constructor receives WinsAsGk, DrawsAsGk, LossesAsGk after the
        /// overall Draws. Reordering would silently swap goalkeeper counts.
        /// </summary>
        private static Domain.Setup.Statistics Translate(Events.Setup.Models.Statistics statistics)
        {
            return statistics != null ? new Domain.Setup.Statistics(
                statistics.Goals,
                statistics.Wins,
                statistics.Losses,
                statistics.Draws,
                statistics.WinsAsGk,
                statistics.DrawsAsGk,
                statistics.LossesAsGk
                ) : null;
        }

        /// <summary>
        /// The nested Location goes through the public Location overload, so a player without
        /// coordinates keeps a null location.
        /// </summary>
        private static Events.Setup.Models.PlayerFormationLocation Translate(
            Domain.Setup.PlayerFormationLocation value) =>
            value == null
            ? null
            : new Events.Setup.Models.PlayerFormationLocation(value.PlayerId, Translate(value.Location), value.Position);

        /// <summary>
        /// Used as a method group by the TeamFormation overload that builds the domain formation.
        /// </summary>
        private static Domain.Setup.PlayerFormationLocation Translate(Events.Setup.Models.PlayerFormationLocation value)
        {
            return value == null ? null : new Domain.Setup.PlayerFormationLocation(value.PlayerId, Translate(value.Location), value.Position);
        }

        /// <summary>
        /// AvailablePeriods uses a null-conditional Select, so a null list stays null and a
        /// non-null list becomes an array of event periods.
        /// </summary>
        public static Events.Setup.Models.Rules Translate(this Domain.Setup.Rules value)
        {
            if (value == null)
            {
                return null;
            }

            return new Events.Setup.Models.Rules
            {
                NumberOfHalves = value.NumberOfHalves,
                HalfLength = value.HalfLength,
                ExtraTimeHalfLength = value.ExtraTimeHalfLength,
                CanGameGoToExtraTime = value.CanGameGoToExtraTime,
                CanUsePenaltyShootOuts = value.CanUsePenaltyShootOuts,
                NumberOfPlayersOnField = value.NumberOfPlayersOnField,
                NumberOfSubstitutions = value.NumberOfSubstitutions,
                AvailablePeriods = value.AvailablePeriods?.Select(Translate).ToArray(),
                HalfTimeBreakLength = value.HalfTimeBreakLength,
                SinBinTime = value.SinBinTime,
                WarmUpTime = value.WarmUpTime,
                EfficiencyFormula = value.EfficiencyFormula,
                IsClockRunningDownwards = value.IsClockRunningDownwards,
                IsGoldenGoalEnabled = value.IsGoldenGoalEnabled
            };
        }

        /// <summary>
        /// The domain constructor receives no AvailablePeriods argument, so that list from the
        /// event model is not carried into the rebuilt Rules.
        /// </summary>
        public static Domain.Setup.Rules Translate(this Events.Setup.Models.Rules value)
        {
            if (value == null)
            {
                return null;
            }

            return new Domain.Setup.Rules(
                value.NumberOfHalves,
                value.HalfLength,
                value.ExtraTimeHalfLength,
                value.CanGameGoToExtraTime,
                value.CanUsePenaltyShootOuts,
                value.NumberOfPlayersOnField,
                value.NumberOfSubstitutions,
                value.HalfTimeBreakLength,
                value.SinBinTime,
                value.WarmUpTime,
                value.EfficiencyFormula,
                value.IsClockRunningDownwards,
                value.IsGoldenGoalEnabled
                );
        }

        /// <summary>
        /// Used as a method group by Translate(TeamDetails, ...). Date of birth is copied as it is.
        /// </summary>
        private static Events.Setup.Models.Staff Translate(Domain.Setup.Staff value)
            => value == null ? null : new Events.Setup.Models.Staff
            {
                Id = value.Id,
                PersonId = value.PersonId,
                Name = value.Name,
                Surname = value.Surname,
                InternationalName = value.InternationalName,
                InternationalSurname = value.InternationalSurname,
                NickName = value.NickName,
                ExternalId = value.ExternalId,
                NationalityCodeIoc = value.NationalityCodeIoc,
                IsActive = value.IsActive,
                Type = value.Type,
                DateOfBirth = value.DateOfBirth
            };

        /// <summary>
        /// Only Name and Surname are trimmed; the null-conditional keeps missing names null. The
        /// international and nick names are copied untouched. The forward Staff mapping does no
        /// trimming, so a round trip can change those two fields.
        /// </summary>
        public static Domain.Setup.Staff Translate(this Events.Setup.Models.Staff value) =>
        value == null
        ? null
        : new Domain.Setup.Staff(
            value.Id,
            value.PersonId,
            value.ExternalId,
            value.Name?.Trim(),
            value.Surname?.Trim(),
            value.InternationalName,
            value.InternationalSurname,
            value.NickName,
            value.NationalityCodeIoc,
            value.IsActive,
            value.Type,
            value.DateOfBirth);

        /// <summary>
        /// PlayerLocations is read without a null check, so a domain formation must have a non-null
        /// location collection. The lazy Select sequence is handed straight to the constructor.
        /// </summary>
        public static TeamFormation Translate(this Domain.Setup.TeamFormation value) =>
            value == null
                ? null
                : new TeamFormation(value.Name, value.PlayerLocations.Select(Translate));

        /// <summary>
        /// Unlike the forward overload, a null PlayerLocations passes through as a null sequence
        /// instead of throwing.
        /// </summary>
        public static Domain.Setup.TeamFormation Translate(this Events.Setup.Models.TeamFormation value) =>
            value == null
                ? null
                : new Domain.Setup.TeamFormation(value.Name, value.PlayerLocations?.Select(Translate));

        /// <summary>
        /// Copies Id, Role, Name and Surname in both directions, with null mapped to null.
        /// </summary>
        public static Domain.Setup.Statistician Translate(this Events.Setup.Models.Statistician value) =>
            value != null ? new Domain.Setup.Statistician(value.Id, value.Role, value.Name, value.Surname) : null;

        public static Events.Setup.Models.Statistician Translate(this Domain.Setup.Statistician value) =>
            value != null ? new Events.Setup.Models.Statistician { Id = value.Id, Role = value.Role, Name = value.Name, Surname = value.Surname } : null;

        /// <summary>
        /// Only RiskType and TeamId are carried.
        /// </summary>
        public static Events.Risks.ActionRisk Translate(this Domain.State.Risks.ActionRisk value) =>
            value != null ? new Events.Risks.ActionRisk { RiskType = value.RiskType, TeamId = value.TeamId } : null;

        /// <summary>
        /// Four risk types map to the matching reasons. Every other value, including any numeric
        /// value outside the enum, falls through to PhysicalAttack.
        /// </summary>
        public static Events.VideoReviews.VarReason Translate(this VarRiskType value) =>
            value switch
            {
                VarRiskType.OnsideOffside => Events.VideoReviews.VarReason.OnsideOffside,
                VarRiskType.PlayerExclusionCheck => Events.VideoReviews.VarReason.PlayerExclusionCheck,
                VarRiskType.StartOfMovement => Events.VideoReviews.VarReason.StartOfMovement,
                VarRiskType.ContinuationValidity => Events.VideoReviews.VarReason.ContinuationValidity,
                _ => Events.VideoReviews.VarReason.PhysicalAttack
            };

        /// <summary>
        /// Reverse of the ActionRisk mapping above, using the constructor in place of initialisers.
        /// </summary>
        public static Domain.State.Risks.ActionRisk Translate(this Events.Risks.ActionRisk value) =>
            value != null ? new Domain.State.Risks.ActionRisk(value.RiskType, value.TeamId) : null;
    }
}
