/*
 * Converts hub-side models and action-logging enums into domain command and event types, with one
 * Translate overload per source type. Object overloads copy fields into a new domain instance and
 * call further overloads for nested models and enums, so one call on a team or game model walks
 * its whole subtree. Enum overloads switch over the listed members and return the matching domain
 * member; any other value throws ArgumentOutOfRangeException and aborts the enclosing translation.
 * Nullable enum overloads return null when no value is present and otherwise defer to the
 * non-nullable overload. The class is static and keeps no state, so calls need no particular
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Football.Domain.Commands;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.VideoAssistantReferee;
using QuadeTra.LiveStats.Football.Domain.Commands.Setup;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Cards;
using QuadeTra.LiveStats.Football.Domain.Events.FreeKicks;
using QuadeTra.LiveStats.Football.Domain.Events.Goals;
using QuadeTra.LiveStats.Football.Domain.Events.Penalties;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;
using QuadeTra.LiveStats.Football.Domain.Events.Risks;
using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;
using QuadeTra.LiveStats.Football.Domain.Events.Shots;
using QuadeTra.LiveStats.Football.Domain.Events.VideoReviews;
using QuadeTra.LiveStats.Utils.Extensions;
using Rules = QuadeTra.LiveStats.Football.Domain.Commands.Setup.Rules;
using Player = QuadeTra.LiveStats.Football.Domain.Commands.Setup.Player;
using Statistics = QuadeTra.LiveStats.Football.Domain.Commands.Setup.Statistics;
using GameDetails = QuadeTra.LiveStats.Football.Domain.Commands.Setup.GameDetails;
using TeamFormation = QuadeTra.LiveStats.Football.Domain.Commands.Setup.TeamFormation;
using PlayerFormationLocation = QuadeTra.LiveStats.Football.Domain.Commands.Setup.PlayerFormationLocation;
using Location = QuadeTra.LiveStats.Football.Domain.Commands.Location;
using Var = QuadeTra.LiveStats.Football.Domain.Commands.Actions.VideoAssistantReferee.Var;
using GameActionRelativePosition = QuadeTra.LiveStats.Football.Domain.Commands.Actions.GameActionRelativePosition;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Translators
{
    /// <summary>
    /// Every method is named Translate, so the compiler picks the overload from the argument's
    /// static type. If a model property changes type, a different overload, or none at all, is
    /// chosen with no change at the call site.
    /// </summary>
    public static class CommandTranslator
    {
        /// <summary>
        /// Returns null for a null model. Otherwise it copies the id and name fields and sends Role
        /// through the private StatisticianRole overload, which accepts only Operator and Caller.
        /// </summary>
        public static Statistician Translate(Models.Statistician model)
        {
            if (model == null)
            {
                return null;
            }

            return new Statistician { Id = model.Id, Role = Translate(model.Role), Name = model.Name, Surname = model.Surname };
        }

        /// <summary>
        /// Accepts only Operator and Caller. Any other value, for example one cast from an integer
        /// outside the declared members, throws, so a statistician with such a role cannot be
        /// translated.
        /// </summary>
        private static StatisticianRole Translate(StatisticianRole model)
        {
            switch (model)
            {
                case StatisticianRole.Operator:
                    return StatisticianRole.Operator;
                case StatisticianRole.Caller:
                    return StatisticianRole.Caller;
                default:
                    throw new ArgumentOutOfRangeException(nameof(model), model, null);
            }
        }

        /// <summary>
        /// Returns null for a null official. Otherwise it copies the person fields one by one and
        /// maps OfficialType through the private overload below, so an official of an unlisted type
        /// throws instead of producing a partial object.
        /// </summary>
        public static Domain.Commands.Setup.Official Translate(Models.Official official)
        {
            if (official == null)
            {
                return null;
            }

            return new Domain.Commands.Setup.Official
            {
                Id = official.Id,
                PersonId = official.PersonId,
                Name = official.Name,
                Surname = official.Surname,
                InternationalName = official.InternationalName,
                InternationalSurname = official.InternationalSurname,
                NickName = official.NickName,
                NationalityCodeIoc = official.NationalityCodeIoc,
                ExternalId = official.ExternalId,
                DateOfBirth = official.DateOfBirth,
                IsActive = official.IsActive,
                Type = Translate(official.OfficialType)
            };
        }

        /// <summary>
        /// Lets an absent VAR outcome pass through as null. A present value is checked by the
        /// non-nullable overload below and throws if it is not one of the four listed outcomes.
        /// </summary>
        public static VarOutcome? Translate(VarOutcome? model)
        {
            if (model == null)
            {
                return null;
            }

            return Translate(model.Value);
        }

        /// <summary>
        /// Four outcomes are recognised: ActionOverturned, ActionStands, NewAction and NoAction.
        /// Each returns itself, and any other value throws ArgumentOutOfRangeException.
        /// </summary>
        public static VarOutcome Translate(VarOutcome model)
        {
            switch (model)
            {
                case VarOutcome.ActionOverturned:
                    return VarOutcome.ActionOverturned;
                case VarOutcome.ActionStands:
                    return VarOutcome.ActionStands;
                case VarOutcome.NewAction:
                    return VarOutcome.NewAction;
                case VarOutcome.NoAction:
                    return VarOutcome.NoAction;
                default:
                    throw new ArgumentOutOfRangeException(nameof(model), model, null);
            }
        }

        /// <summary>
        /// Same null pass-through as the outcome overload: no value gives null, and a value is
        /// validated by the VarReason overload below.
        /// </summary>
        public static VarReason? Translate(VarReason? model)
        {
            if (model == null)
            {
                return null;
            }

            return Translate(model.Value);
        }

        /// <summary>
        /// Recognises Goal, MistakenIdentity, Penalty, RedCard and Unknown. Unknown is a valid
        /// member here and is returned as is; only values outside these five throw.
        /// </summary>
        public static VarReason Translate(VarReason model)
        {
            switch (model)
            {
                case VarReason.Goal:
                    return VarReason.Goal;
                case VarReason.MistakenIdentity:
                    return VarReason.MistakenIdentity;
                case VarReason.Penalty:
                    return VarReason.Penalty;
                case VarReason.RedCard:
                    return VarReason.RedCard;
                case VarReason.Unknown:
                    return VarReason.Unknown;
                default:
                    throw new ArgumentOutOfRangeException(nameof(model), model, null);
            }
        }

        /// <summary>
        /// Six official types are accepted. The parenthesised case labels are ordinary constant
        /// patterns and behave like the unparenthesised labels elsewhere in the class.
        /// </summary>
        private static OfficialType Translate(OfficialType officialType)
        {
            switch (officialType)
            {
                case (OfficialType.Referee):
                    return OfficialType.Referee;
                case (OfficialType.AssistantReferee1):
                    return OfficialType.AssistantReferee1;
                case (OfficialType.AssistantReferee2):
                    return OfficialType.AssistantReferee2;
                case (OfficialType.FourthOfficial):
                    return OfficialType.FourthOfficial;
                case (OfficialType.MatchCommissioner):
                    return OfficialType.MatchCommissioner;
                case (OfficialType.AlternateOfficial):
                    return OfficialType.AlternateOfficial;
                default:
                    throw new ArgumentOutOfRangeException(nameof(officialType), officialType, null);
            }
        }

        /// <summary>
        /// Converts the action-logging free-kick reason. default(FreeKickReason?) is null, so a
        /// missing reason stays missing rather than becoming the first enum member.
        /// </summary>
        public static FreeKickReason? Translate(ActionLogging.Actions.FreeKickReason? reason)
        {
            if (!reason.HasValue)
            {
                return default(FreeKickReason?);
            }

            return Translate(reason.Value);
        }

        /// <summary>
        /// Maps across the two enum types by member name, not by numeric value, so the two enums
        /// may number their members differently. Foul, Offence, Offside and Handball are the only
        /// accepted inputs.
        /// </summary>
        public static FreeKickReason Translate(ActionLogging.Actions.FreeKickReason reason)
        {
            switch (reason)
            {
                case ActionLogging.Actions.FreeKickReason.Foul: return FreeKickReason.Foul;
                case ActionLogging.Actions.FreeKickReason.Offence: return FreeKickReason.Offence;
                case ActionLogging.Actions.FreeKickReason.Offside: return FreeKickReason.Offside;
                case ActionLogging.Actions.FreeKickReason.Handball: return FreeKickReason.Handball;
                default:
                    throw new ArgumentOutOfRangeException(nameof(reason), reason, null);
            }
        }

        /// <summary>
        /// Null rules give null, but non-null rules must carry a penalty shootout flag. The flag is
        /// later read through .Value, which would throw InvalidOperationException on null; the
        /// explicit check below throws a clearer ArgumentException first.
        /// </summary>
        public static Rules Translate(Models.Rules rules)
        {
            if (rules == null)
            {
                return null;
            }

            // Runs before any conversion, so a missing flag throws and no partially built Rules
            // object is returned.
            if (rules.CanUsePenaltyShootOuts == null)
            {
                throw new ArgumentException("Penalty shootout enable/disable must contain a value.");
            }

            // The number of halves, half length, extra-time half length and extra-time flag go to
            // the constructor, and the remaining settings are assigned by the initializer
            // afterwards. Each ...Milliseconds field is passed through the Milliseconds()
            // extension from the utility namespace before it is stored, while counts and flags are
            // copied unchanged.
            return new Rules(rules.NumberOfHalves, rules.HalfLengthMilliseconds.Milliseconds(),
                             rules.ExtraTimeHalfLengthMilliseconds.Milliseconds(),
                             rules.CanGameGoToExtraTime)
            {
                SinBinTime = rules.SinBinTimeMilliseconds.Milliseconds(),
                HalfTimeBreakLength = rules.HalfTimeBreakLengthMilliseconds.Milliseconds(),
                WarmupTime = rules.WarmupTimeMilliseconds.Milliseconds(),
                NumberOfPlayersOnField = rules.NumberOfPlayersOnField,
                CanUsePenaltyShootOuts = rules.CanUsePenaltyShootOuts.Value,
                EfficiencyFormula = rules.EfficiencyFormula,
                NumberOfSubstitutions = rules.NumberOfSubstitutions,
                IsClockRunningDownwards = rules.IsClockRunningDownwards,
                IsGoldenGoalEnabled = rules.IsGoldenGoalEnabled
            };
        }

        /// <summary>
        /// There is no null guard here, so team must not be null. Nested staff, team advantage and
        /// both statistics blocks are translated in the same call, and any invalid enum among them
        /// aborts the whole team.
        /// </summary>
        public static TeamDetails Translate(Models.Team team)
        {
            // Staff is optional: a null list becomes an empty array, and entries for which
            // IsEmpty() is true are dropped before translation. For example, three staff entries
            // with one empty yield a two-element array. TeamAdvantage accepts only None, Home and
            // Away, and either statistics block may be null.
            return new TeamDetails
            {
                DwhTeamId = team.DwhId,
                ExternalId = team.ExternalId,
                Name = team.Name,
                ShortName = team.ShortName,
                ShortTeamCode = team.ShortTeamCode,
                LongTeamCode = team.LongTeamCode,
                Staff = team.Staff?.Where(s => !s.IsEmpty()).Select(Translate).ToArray() ?? Array.Empty<Staff>(),
                PrimaryColor = team.PrimaryColor,
                SecondaryColor = team.SecondaryColor,
                IsExhibitionGame = team.IsExhibitionGame,
                TeamAdvantage = Translate(team.TeamAdvantage),
                ConferenceStatistics = Translate(team.ConferenceStatistics),
                CompetitionStatistics = Translate(team.CompetitionStatistics)
            };
        }

        /// <summary>
        /// A null record stays null, so a team without conference or competition statistics still
        /// translates. Otherwise the wins, losses and draws are copied unchanged.
        /// </summary>
        private static TeamStatistics Translate(Models.TeamStatistics teamRecord)
        {
            if (teamRecord == null)
            {
                return null;
            }

            return new TeamStatistics
            {
                Wins = teamRecord.Wins,
                Losses = teamRecord.Losses,
                Draws = teamRecord.Draws
            };
        }

        /// <summary>
        /// No null check here. The team overload calls this only after its IsEmpty filter, and the
        /// staff Type must be Coach or AssistantCoach or the whole team translation throws.
        /// </summary>
        private static Staff Translate(Models.Staff staff)
        {
            return new Staff
            {
                Id = staff.Id,
                PersonId = staff.PersonId,
                Name = staff.Name,
                Surname = staff.Surname,
                InternationalName = staff.InternationalName,
                InternationalSurname = staff.InternationalSurname,
                NickName = staff.NickName,
                NationalityCodeIoc = staff.NationalityCodeIoc,
                ExternalId = staff.ExternalId,
                DateOfBirth = staff.DateOfBirth,
                IsActive = staff.IsActive,
                Type = Translate(staff.Type)
            };
        }

        /// <summary>
        /// Only Coach and AssistantCoach are accepted. The switch has no default, so every other
        /// value falls through to the throw after it.
        /// </summary>
        private static StaffType Translate(StaffType staffType)
        {
            switch (staffType)
            {
                case StaffType.Coach: return StaffType.Coach;
                case StaffType.AssistantCoach: return StaffType.AssistantCoach;
            }

            // Reached for any staff type not returned above.
            throw new ArgumentOutOfRangeException(nameof(staffType), staffType, null);
        }

        /// <summary>
        /// None, Home and Away are the accepted advantages. None is a legal value and passes
        /// through rather than being treated as missing.
        /// </summary>
        private static TeamAdvantage Translate(TeamAdvantage source)
        {
            switch (source)
            {
                case TeamAdvantage.None:
                    return TeamAdvantage.None;
                case TeamAdvantage.Home:
                    return TeamAdvantage.Home;
                case TeamAdvantage.Away:
                    return TeamAdvantage.Away;
                default:
                    throw new ArgumentOutOfRangeException(nameof(source), source, null);
            }
        }

        /// <summary>
        /// Extension method over a player sequence. Select is deferred, so nothing is translated
        /// until the result is enumerated, and enumerating twice translates twice and builds new
        /// Player objects each time. A null element yields a null entry, and an invalid position
        /// throws only when that element is reached.
        /// </summary>
        public static IEnumerable<Player> Translate(this IEnumerable<Models.Player> items) => items.Select(Translate);

        /// <summary>
        /// Null players map to null, so a sequence with gaps keeps its length. Otherwise the
        /// personal fields are copied, and Position and CompetitionStatistics go through their own
        /// overloads.
        /// </summary>
        private static Player Translate(Models.Player player)
        {
            if (player == null)
            {
                return null;
            }

            return new Player
            {
                Id = player.Id,
                PersonId = player.PersonId,
                Name = player.Name,
                Surname = player.Surname,
                InternationalName = player.InternationalName,
                InternationalSurname = player.InternationalSurname,
                NickName = player.NickName,
                NationalityCodeIoc = player.NationalityCodeIoc,
                ExternalId = player.ExternalId,
                IsActive = player.IsActive,
                DateOfBirth = player.DateOfBirth,
                PlayingNumber = player.PlayingNumber,
                Position = Translate(player.Position),
                IsCaptain = player.IsCaptain,
                IsStarter = player.IsStarter,
                CompetitionStatistics = Translate(player.CompetitionStatistics)
            };
        }

        /// <summary>
        /// Null statistics stay null. The goal count and the win, draw and loss counts, including
        /// the separate goalkeeper counts, are copied without any calculation.
        /// </summary>
        private static Statistics Translate(Models.Statistics statistics)
        {
            if (statistics == null)
            {
                return null;
            }

            return new Statistics
            {
                Goals = statistics.Goals,
                Wins = statistics.Wins,
                Draws = statistics.Draws,
                Losses = statistics.Losses,
                WinsAsGk = statistics.WinsAsGk,
                LossesAsGk = statistics.LossesAsGk,
                DrawsAsGk = statistics.DrawsAsGk
            };
        }

        /// <summary>
        /// An absent position stays null. When one is present, GetValueOrDefault returns the stored
        /// value, since HasValue has already been checked.
        /// </summary>
        private static PlayingPosition? Translate(PlayingPosition? playingPosition) =>
            !playingPosition.HasValue
                ? default(PlayingPosition?)
                : Translate(playingPosition.GetValueOrDefault());

        /// <summary>
        /// Nineteen positions are accepted, covering specific roles such as LeftWingBack and
        /// general ones such as Forward, Defender and Midfielder. Any other value throws.
        /// </summary>
        private static PlayingPosition Translate(PlayingPosition playingPosition)
        {
            switch (playingPosition)
            {
                case (PlayingPosition.Striker):
                    return PlayingPosition.Striker;
                case (PlayingPosition.LeftWinger):
                    return PlayingPosition.LeftWinger;
                case (PlayingPosition.RightWinger):
                    return PlayingPosition.RightWinger;
                case (PlayingPosition.LeftForward):
                    return PlayingPosition.LeftForward;
                case (PlayingPosition.RightForward):
                    return PlayingPosition.RightForward;
                case (PlayingPosition.CenterAttackingMidfield):
                    return PlayingPosition.CenterAttackingMidfield;
                case (PlayingPosition.CenterDefensiveMidfield):
                    return PlayingPosition.CenterDefensiveMidfield;
                case (PlayingPosition.LeftMidfield):
                    return PlayingPosition.LeftMidfield;
                case (PlayingPosition.RightMidfield):
                    return PlayingPosition.RightMidfield;
                case (PlayingPosition.CenterMidfield):
                    return PlayingPosition.CenterMidfield;
                case (PlayingPosition.LeftBack):
                    return PlayingPosition.LeftBack;
                case (PlayingPosition.RightBack):
                    return PlayingPosition.RightBack;
                case (PlayingPosition.RightWingBack):
                    return PlayingPosition.RightWingBack;
                case (PlayingPosition.LeftWingBack):
                    return PlayingPosition.LeftWingBack;
                case (PlayingPosition.CenterBack):
                    return PlayingPosition.CenterBack;
                case (PlayingPosition.GoalKeeper):
                    return PlayingPosition.GoalKeeper;
                case (PlayingPosition.Forward):
                    return PlayingPosition.Forward;
                case (PlayingPosition.Defender):
                    return PlayingPosition.Defender;
                case (PlayingPosition.Midfielder):
                    return PlayingPosition.Midfielder;
                default:
                    throw new ArgumentOutOfRangeException(nameof(playingPosition), playingPosition, null);
            }
        }

        /// <summary>
        /// Null details give null. MatchId and Number are nullable in the model and become the
        /// default of their type when missing, so a game without a number gets that default instead
        /// of an error.
        /// </summary>
        public static GameDetails Translate(Models.GameDetails gameDetails)
        {
            if (gameDetails == null)
            {
                return null;
            }

            // The three condition enums are passed to non-nullable overloads and must each hold a
            // listed member. A single unlisted value, for instance a temperature unit other than
            // Celsius or Fahrenheit, throws, and no GameDetails is returned.
            return new GameDetails
            {
                MatchId = gameDetails.MatchId.GetValueOrDefault(),
                ExternalId = gameDetails.ExternalId,
                Number = gameDetails.Number.GetValueOrDefault(),
                CompetitionName = gameDetails.CompetitionName,
                ScheduledOn = gameDetails.ScheduledOn,
                Country = gameDetails.Country,
                City = gameDetails.City,
                Venue = gameDetails.Venue,
                Pitch = gameDetails.Pitch,
                Attendance = gameDetails.Attendance,
                IsNeutralVenue = gameDetails.IsNeutralVenue,
                IsConferenceGame = gameDetails.IsConferenceGame,
                Temperature = gameDetails.Temperature,
                TemperatureUnit = Translate(gameDetails.TemperatureUnit),
                PitchCondition = Translate(gameDetails.PitchCondition),
                WeatherCondition = Translate(gameDetails.WeatherCondition)
            };
        }

        /// <summary>
        /// Eight pitch conditions are accepted, including None, so an unspecified pitch is a legal
        /// value here.
        /// </summary>
        private static PitchCondition Translate(PitchCondition pitchConditions)
        {
            switch (pitchConditions)
            {
                case (PitchCondition.Artificial):
                    return PitchCondition.Artificial;
                case (PitchCondition.Bad):
                    return PitchCondition.Bad;
                case (PitchCondition.Excellent):
                    return PitchCondition.Excellent;
                case (PitchCondition.Frozen):
                    return PitchCondition.Frozen;
                case (PitchCondition.Regular):
                    return PitchCondition.Regular;
                case (PitchCondition.WetFast):
                    return PitchCondition.WetFast;
                case (PitchCondition.WetSlow):
                    return PitchCondition.WetSlow;
                case (PitchCondition.None):
                    return PitchCondition.None;
                default:
                    throw new ArgumentOutOfRangeException(nameof(pitchConditions), pitchConditions, null);
            }
        }

        /// <summary>
        /// Nine weather values are accepted, including None and Indoor. Any other value throws.
        /// </summary>
        private static WeatherCondition Translate(WeatherCondition weatherCondition)
        {
            switch (weatherCondition)
            {
                case (WeatherCondition.None):
                    return WeatherCondition.None;
                case (WeatherCondition.Sunny):
                    return WeatherCondition.Sunny;
                case (WeatherCondition.Cloudy):
                    return WeatherCondition.Cloudy;
                case (WeatherCondition.Rainy):
                    return WeatherCondition.Rainy;
                case (WeatherCondition.Snowy):
                    return WeatherCondition.Snowy;
                case (WeatherCondition.Foggy):
                    return WeatherCondition.Foggy;
                case (WeatherCondition.PartlyCloudy):
                    return WeatherCondition.PartlyCloudy;
                case (WeatherCondition.Windy):
                    return WeatherCondition.Windy;
                case (WeatherCondition.Indoor):
                    return WeatherCondition.Indoor;
                default:
                    throw new ArgumentOutOfRangeException(nameof(weatherCondition), weatherCondition, null);
            }
        }

        /// <summary>
        /// Unlike the pitch and weather enums, this one has no None case. Only Celsius and
        /// Fahrenheit pass, so game details must always carry one of the two units.
        /// </summary>
        private static TemperatureUnit Translate(TemperatureUnit temperatureUnit)
        {
            switch (temperatureUnit)
            {
                case (TemperatureUnit.Celsius):
                    return TemperatureUnit.Celsius;
                case (TemperatureUnit.Fahrenheit):
                    return TemperatureUnit.Fahrenheit;

                default:
                    throw new ArgumentOutOfRangeException(nameof(temperatureUnit), temperatureUnit, null);
            }
        }

        /// <summary>
        /// Here the source and target are distinct enums, the hub TeamId and the domain event
        /// TeamId, matched by member name. None is a valid team and maps to the domain None.
        /// </summary>
        public static Domain.Events.TeamId Translate(Hubs.TeamId teamId)
        {
            switch (teamId)
            {
                case Hubs.TeamId.None:
                    return Domain.Events.TeamId.None;
                case Hubs.TeamId.TeamOne:
                    return Domain.Events.TeamId.TeamOne;
                case Hubs.TeamId.TeamTwo:
                    return Domain.Events.TeamId.TeamTwo;
                default:
                    throw new ArgumentOutOfRangeException(nameof(teamId), teamId, null);
            }
        }

        /// <summary>
        /// An absent team id stays null. A present value, including None, goes through the overload
        /// above.
        /// </summary>
        public static Domain.Events.TeamId? Translate(Hubs.TeamId? teamId)
        {
            if (!teamId.HasValue)
            {
                return default(Domain.Events.TeamId?);
            }

            return Translate(teamId.Value);
        }

        /// <summary>
        /// Undefined, ToRight and ToLeft are accepted. Undefined is a normal value, not a failure.
        /// </summary>
        public static AttackDirection Translate(AttackDirection attackDirection)
        {
            switch (attackDirection)
            {
                case AttackDirection.Undefined:
                    return AttackDirection.Undefined;
                case AttackDirection.ToRight:
                    return AttackDirection.ToRight;
                case AttackDirection.ToLeft:
                    return AttackDirection.ToLeft;
                default:
                    throw new ArgumentOutOfRangeException(nameof(attackDirection), attackDirection, null);
            }
        }

        /// <summary>
        /// A null formation gives null. PlayerLocations itself is not checked, so a non-null
        /// formation must have a non-null location list. The list is copied into an array at once,
        /// unlike the deferred player sequence overload.
        /// </summary>
        public static TeamFormation Translate(Hubs.Games.Models.Formations.TeamFormation formation) =>
            formation == null
                ? null
                : new TeamFormation
                {
                    Name = formation.Name,
                    PlayerLocations = formation.PlayerLocations.Select(Translate).ToArray()
                };

        /// <summary>
        /// Null entries in the location list become null entries in the array, which keeps its
        /// length. Each entry's Location and Position go through the overloads that match their
        /// declared types.
        /// </summary>
        private static PlayerFormationLocation Translate(
            Hubs.Games.Models.Formations.PlayerFormationLocation playerFormationLocation) =>
            playerFormationLocation == null
                ? null
                : new PlayerFormationLocation
                {
                    PlayerId = playerFormationLocation.PlayerId,
                    Location = Translate(playerFormationLocation.Location),
                    Position = Translate(playerFormationLocation.Position)
                };

        /// <summary>
        /// Copies only X and Y. Null stays null.
        /// </summary>
        public static Location Translate(Hubs.Games.Models.Location location) =>
            location == null
                ? null
                : new Location
                {
                    X = location.X,
                    Y = location.Y
                };

        /// <summary>
        /// Null VAR data stays null. Outcome and Reason go through the VarOutcome and VarReason
        /// overloads chosen by their declared types, so a missing outcome or reason is kept as null
        /// only if those properties are nullable.
        /// </summary>
        public static Var Translate(ActionLogging.Actions.Var var) =>
            var == null
                ? null
                : new Var
                {
                    Outcome = Translate(var.Outcome),
                    Reason = Translate(var.Reason)
                };

        /// <summary>
        /// Null gives null. GameActionId is copied, and Order is mapped by the overload that
        /// matches its type; for RelativeOrder that overload accepts only Before and After.
        /// </summary>
        public static GameActionRelativePosition Translate(Models.GameActionRelativePosition position) =>
            position == null
                ? null
                : new GameActionRelativePosition
                {
                    GameActionId = position.GameActionId,
                    Order = Translate(position.Order)
                };

        /// <summary>
        /// Accepts six goal net sections, in two rows (Top, Bottom) by three columns (Left, Center,
        /// Right). Any other value throws.
        /// </summary>
        public static GoalNetSection Translate(ActionLogging.Actions.GoalNetSection section)
        {
            switch (section)
            {
                case ActionLogging.Actions.GoalNetSection.TopLeft:
                    return GoalNetSection.TopLeft;
                case ActionLogging.Actions.GoalNetSection.TopCenter:
                    return GoalNetSection.TopCenter;
                case ActionLogging.Actions.GoalNetSection.TopRight:
                    return GoalNetSection.TopRight;
                case ActionLogging.Actions.GoalNetSection.BottomLeft:
                    return GoalNetSection.BottomLeft;
                case ActionLogging.Actions.GoalNetSection.BottomCenter:
                    return GoalNetSection.BottomCenter;
                case ActionLogging.Actions.GoalNetSection.BottomRight:
                    return GoalNetSection.BottomRight;
                default:
                    throw new ArgumentOutOfRangeException(nameof(section), section, null);
            }
        }

        /// <summary>
        /// Nullable wrapper: an absent section stays null, and a present section is validated by
        /// the overload above.
        /// </summary>
        public static GoalNetSection? Translate(ActionLogging.Actions.GoalNetSection? section) =>
            !section.HasValue
                ? default(GoalNetSection?)
                : Translate(section.Value);

        /// <summary>
        /// Four body parts are accepted. Other is a normal value and does not throw.
        /// </summary>
        public static GoalScoringBodyPart Translate(ActionLogging.Actions.GoalScoringBodyPart bodyPart)
        {
            switch (bodyPart)
            {
                case ActionLogging.Actions.GoalScoringBodyPart.RightFoot:
                    return GoalScoringBodyPart.RightFoot;
                case ActionLogging.Actions.GoalScoringBodyPart.LeftFoot:
                    return GoalScoringBodyPart.LeftFoot;
                case ActionLogging.Actions.GoalScoringBodyPart.Head:
                    return GoalScoringBodyPart.Head;
                case ActionLogging.Actions.GoalScoringBodyPart.Other:
                    return GoalScoringBodyPart.Other;
                default:
                    throw new ArgumentOutOfRangeException(nameof(bodyPart), bodyPart, null);
            }
        }

        /// <summary>
        /// An absent body part gives null. A present one is validated by the overload above.
        /// </summary>
        public static GoalScoringBodyPart? Translate(ActionLogging.Actions.GoalScoringBodyPart? bodyPart)
        {
            if (bodyPart == null)
            {
                return null;
            }

            return Translate(bodyPart.Value);
        }

        /// <summary>
        /// Four card types are accepted, including SecondYellow and SinBin. This class has no
        /// nullable CardType overload, so the card type must always be supplied.
        /// </summary>
        public static CardType Translate(ActionLogging.Actions.CardType cardType)
        {
            switch (cardType)
            {
                case ActionLogging.Actions.CardType.Yellow:
                    return CardType.Yellow;
                case ActionLogging.Actions.CardType.Red:
                    return CardType.Red;
                case ActionLogging.Actions.CardType.SecondYellow:
                    return CardType.SecondYellow;
                case ActionLogging.Actions.CardType.SinBin:
                    return CardType.SinBin;
                default:
                    throw new ArgumentOutOfRangeException(nameof(cardType), cardType, null);
            }
        }

        /// <summary>
        /// Checks for a value in the opposite order to most wrappers here but behaves the same: a
        /// present value is validated, and an absent one stays null.
        /// </summary>
        public static BookingReason? Translate(ActionLogging.Actions.BookingReason? bookingReason) =>
            bookingReason.HasValue
                ? Translate(bookingReason.Value)
                : default(BookingReason?);

        /// <summary>
        /// Maps each of twenty-three booking reasons by name from the action-logging enum to the
        /// domain enum. A member added to the source enum needs a case here, or cards with that
        /// reason will throw.
        /// </summary>
        public static BookingReason Translate(ActionLogging.Actions.BookingReason bookingReason)
        {
            switch (bookingReason)
            {
                case ActionLogging.Actions.BookingReason.DeniedGoalscoringChance:
                    return BookingReason.DeniedGoalscoringChance;
                case ActionLogging.Actions.BookingReason.Dissent:
                    return BookingReason.Dissent;
                case ActionLogging.Actions.BookingReason.PersistentInfringement:
                    return BookingReason.PersistentInfringement;
                case ActionLogging.Actions.BookingReason.SeriousFoulPlay:
                    return BookingReason.SeriousFoulPlay;
                case ActionLogging.Actions.BookingReason.TimeWasting:
                    return BookingReason.TimeWasting;
                case ActionLogging.Actions.BookingReason.Unsporting:
                    return BookingReason.Unsporting;
                case ActionLogging.Actions.BookingReason.ViolentConduct:
                    return BookingReason.ViolentConduct;
                case ActionLogging.Actions.BookingReason.Fighting:
                    return BookingReason.Fighting;
                case ActionLogging.Actions.BookingReason.Straight:
                    return BookingReason.Straight;
                case ActionLogging.Actions.BookingReason.RefereeAssault:
                    return BookingReason.RefereeAssault;
                case ActionLogging.Actions.BookingReason.AbusiveLanguage:
                    return BookingReason.AbusiveLanguage;
                case ActionLogging.Actions.BookingReason.Spitting:
                    return BookingReason.Spitting;
                case ActionLogging.Actions.BookingReason.FailToRespectDistance:
                    return BookingReason.FailToRespectDistance;
                case ActionLogging.Actions.BookingReason.ReenterField:
                    return BookingReason.ReenterField;
                case ActionLogging.Actions.BookingReason.LeaveField:
                    return BookingReason.LeaveField;
                case ActionLogging.Actions.BookingReason.DeniedGoalscoringChanceInPenaltyArea:
                    return BookingReason.DeniedGoalscoringChanceInPenaltyArea;
                case ActionLogging.Actions.BookingReason.TeamOfficialCaution:
                    return BookingReason.TeamOfficialCaution;
                case ActionLogging.Actions.BookingReason.EnterRefereeRestrictedArea:
                    return BookingReason.EnterRefereeRestrictedArea;
                case ActionLogging.Actions.BookingReason.ExcessiveVARSignal:
                    return BookingReason.ExcessiveVARSignal;
                case ActionLogging.Actions.BookingReason.DeniedGoalscoringChanceHandball:
                    return BookingReason.DeniedGoalscoringChanceHandball;
                case ActionLogging.Actions.BookingReason.DeniedGoalscoringChanceOutsidePenaltyArea:
                    return BookingReason.DeniedGoalscoringChanceOutsidePenaltyArea;
                case ActionLogging.Actions.BookingReason.TeamOfficialSendOff:
                    return BookingReason.TeamOfficialSendOff;
                case ActionLogging.Actions.BookingReason.EnteringVideoOperationRoom:
                    return BookingReason.EnteringVideoOperationRoom;
                default:
                    throw new ArgumentOutOfRangeException(nameof(bookingReason), bookingReason, null);
            }
        }

        /// <summary>
        /// OffTarget, OnTarget and Blocked are the only accepted shot outcomes.
        /// </summary>
        public static ShotOutcome Translate(ActionLogging.Actions.ShotOutcome outcome)
        {
            switch (outcome)
            {
                case ActionLogging.Actions.ShotOutcome.OffTarget:
                    return ShotOutcome.OffTarget;
                case ActionLogging.Actions.ShotOutcome.OnTarget:
                    return ShotOutcome.OnTarget;
                case ActionLogging.Actions.ShotOutcome.Blocked:
                    return ShotOutcome.Blocked;
                default:
                    throw new ArgumentOutOfRangeException(nameof(outcome), outcome, null);
            }
        }

        /// <summary>
        /// Fourteen zones are accepted: six inside the goal net, three on the woodwork and five
        /// outside. Any other value throws.
        /// </summary>
        public static ShotOutcomeZone Translate(ShotOutcomeZone zone)
        {
            switch (zone)
            {
                case ShotOutcomeZone.GoalNetTopLeft:
                    return ShotOutcomeZone.GoalNetTopLeft;
                case ShotOutcomeZone.GoalNetTopCenter:
                    return ShotOutcomeZone.GoalNetTopCenter;
                case ShotOutcomeZone.GoalNetTopRight:
                    return ShotOutcomeZone.GoalNetTopRight;
                case ShotOutcomeZone.GoalNetBottomLeft:
                    return ShotOutcomeZone.GoalNetBottomLeft;
                case ShotOutcomeZone.GoalNetBottomCenter:
                    return ShotOutcomeZone.GoalNetBottomCenter;
                case ShotOutcomeZone.GoalNetBottomRight:
                    return ShotOutcomeZone.GoalNetBottomRight;
                case ShotOutcomeZone.WoodworkLeft:
                    return ShotOutcomeZone.WoodworkLeft;
                case ShotOutcomeZone.WoodworkTop:
                    return ShotOutcomeZone.WoodworkTop;
                case ShotOutcomeZone.WoodworkRight:
                    return ShotOutcomeZone.WoodworkRight;
                case ShotOutcomeZone.OutLeft:
                    return ShotOutcomeZone.OutLeft;
                case ShotOutcomeZone.OutLeftTop:
                    return ShotOutcomeZone.OutLeftTop;
                case ShotOutcomeZone.OutTop:
                    return ShotOutcomeZone.OutTop;
                case ShotOutcomeZone.OutRightTop:
                    return ShotOutcomeZone.OutRightTop;
                case ShotOutcomeZone.OutRight:
                    return ShotOutcomeZone.OutRight;
                default:
                    throw new ArgumentOutOfRangeException(nameof(zone), zone, null);
            }
        }

        /// <summary>
        /// A null zone stays null. Otherwise GetValueOrDefault returns the stored zone, because
        /// null has already been ruled out.
        /// </summary>
        public static ShotOutcomeZone? Translate(ShotOutcomeZone? zone)
        {
            if (zone == null)
            {
                return default(ShotOutcomeZone?);
            }

            return Translate(zone.GetValueOrDefault());
        }

        /// <summary>
        /// An absent penalty reason stays null. A present one is validated below.
        /// </summary>
        public static PenaltyReason? Translate(ActionLogging.Actions.PenaltyReason? reason) =>
            reason.HasValue
                ? Translate(reason.Value)
                : default(PenaltyReason?);

        /// <summary>
        /// Only Foul, Offence and Handball are accepted.
        /// </summary>
        public static PenaltyReason Translate(ActionLogging.Actions.PenaltyReason reason)
        {
            switch (reason)
            {
                case ActionLogging.Actions.PenaltyReason.Foul: return PenaltyReason.Foul;
                case ActionLogging.Actions.PenaltyReason.Offence: return PenaltyReason.Offence;
                case ActionLogging.Actions.PenaltyReason.Handball: return PenaltyReason.Handball;
                default:
                    throw new ArgumentOutOfRangeException(nameof(reason), reason, null);
            }
        }

        /// <summary>
        /// An absent penalty outcome stays null. A present one is validated below.
        /// </summary>
        public static PenaltyOutcome? Translate(ActionLogging.Actions.PenaltyOutcome? outcome) =>
            outcome.HasValue
                ? Translate(outcome.Value)
                : default(PenaltyOutcome?);

        /// <summary>
        /// ShotOff, ShotOn and Goal are accepted.
        /// </summary>
        public static PenaltyOutcome Translate(ActionLogging.Actions.PenaltyOutcome outcome)
        {
            switch (outcome)
            {
                case ActionLogging.Actions.PenaltyOutcome.ShotOff: return PenaltyOutcome.ShotOff;
                case ActionLogging.Actions.PenaltyOutcome.ShotOn: return PenaltyOutcome.ShotOn;
                case ActionLogging.Actions.PenaltyOutcome.Goal: return PenaltyOutcome.Goal;
                default:
                    throw new ArgumentOutOfRangeException(nameof(outcome), outcome, null);
            }
        }

        /// <summary>
        /// Converts the hub-side RelativeOrder to the domain event one by member name. Only Before
        /// and After are accepted.
        /// </summary>
        public static Domain.Events.RelativeOrder Translate(RelativeOrder relativeOrder)
        {
            switch (relativeOrder)
            {
                case RelativeOrder.Before:
                    return Domain.Events.RelativeOrder.Before;
                case RelativeOrder.After:
                    return Domain.Events.RelativeOrder.After;
                default:
                    throw new ArgumentOutOfRangeException(nameof(relativeOrder), relativeOrder, null);
            }
        }

        /// <summary>
        /// Ten delay reasons are mapped by name from the hub model enum to the domain enum. Any
        /// other value throws.
        /// </summary>
        public static GameDelayReason Translate(Hubs.Games.Models.GameDelayReason reason)
        {
            switch (reason)
            {
                case Models.GameDelayReason.Early:
                    return GameDelayReason.Early;
                case Models.GameDelayReason.PreviousGame:
                    return GameDelayReason.PreviousGame;
                case Models.GameDelayReason.TeamLate:
                    return GameDelayReason.TeamLate;
                case Models.GameDelayReason.Equipment:
                    return GameDelayReason.Equipment;
                case Models.GameDelayReason.Medical:
                    return GameDelayReason.Medical;
                case Models.GameDelayReason.Spectator:
                    return GameDelayReason.Spectator;
                case Models.GameDelayReason.Venue:
                    return GameDelayReason.Venue;
                case Models.GameDelayReason.Weather:
                    return GameDelayReason.Weather;
                case Models.GameDelayReason.OfficialsLate:
                    return GameDelayReason.OfficialsLate;
                case Models.GameDelayReason.Violence:
                    return GameDelayReason.Violence;
                default:
                    throw new ArgumentOutOfRangeException(nameof(reason), reason, null);
            }
        }

        /// <summary>
        /// Seven interrupt reasons are accepted. DrinksBreak is the only case whose input and
        /// returned member names differ.
        /// </summary>
        public static GameInterruptReason Translate(GameInterruptReason reason)
        {
            switch (reason)
            {
                case GameInterruptReason.Equipment:
                    return GameInterruptReason.Equipment;
                case GameInterruptReason.Medical:
                    return GameInterruptReason.Medical;
                case GameInterruptReason.Spectator:
                    return GameInterruptReason.Spectator;
                case GameInterruptReason.Venue:
                    return GameInterruptReason.Venue;
                case GameInterruptReason.Weather:
                    return GameInterruptReason.Weather;
                case GameInterruptReason.Violence:
                    return GameInterruptReason.Violence;
                // The input member is DrinksBreak and the returned member is DrinkBreak. Both
                // names must exist in the enum for this to compile.
                case GameInterruptReason.DrinksBreak:
                    return GameInterruptReason.DrinkBreak;
                default:
                    throw new ArgumentOutOfRangeException(nameof(reason), reason, null);
            }
        }

        /// <summary>
        /// EarlyEnd and Abandon are the two accepted types.
        /// </summary>
        public static GameAbandonType Translate(GameAbandonType type)
        {
            switch (type)
            {
                case GameAbandonType.EarlyEnd:
                    return GameAbandonType.EarlyEnd;
                case GameAbandonType.Abandon:
                    return GameAbandonType.Abandon;
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        /// <summary>
        /// A null phase gives null. Otherwise the number and the translated type go to the Phase
        /// constructor.
        /// </summary>
        public static Domain.Events.Phases.Phase Translate(Models.Phases.Phase model)
        {
            if (model == null)
                return null;

            return new Domain.Events.Phases.Phase(model.Number, Translate(model.Type));
        }

        /// <summary>
        /// ExtraTime, Regular and Shootout are accepted.
        /// </summary>
        public static PhaseType Translate(PhaseType model)
        {
            switch (model)
            {
                case PhaseType.ExtraTime:
                    return PhaseType.ExtraTime;
                case PhaseType.Regular:
                    return PhaseType.Regular;
                case PhaseType.Shootout:
                    return PhaseType.Shootout;
                default:
                    throw new ArgumentOutOfRangeException(nameof(model), model, null);
            }
        }

        /// <summary>
        /// Maps the singular model StatsType onto the domain StatsTypes by name. Five kinds are
        /// accepted.
        /// </summary>
        public static StatsTypes Translate(Models.StatsType statsType)
        {
            switch (statsType)
            {
                case Models.StatsType.Score:
                    return StatsTypes.Score;
                case Models.StatsType.CardYellow:
                    return StatsTypes.CardYellow;
                case Models.StatsType.CardRed:
                    return StatsTypes.CardRed;
                case Models.StatsType.Corner:
                    return StatsTypes.Corner;
                case Models.StatsType.GameTime:
                    return StatsTypes.GameTime;
                default:
                    throw new ArgumentOutOfRangeException(nameof(statsType), statsType, null);
            }
        }

        /// <summary>
        /// Five action risk types are accepted. Any other value throws.
        /// </summary>
        public static ActionRiskType Translate(ActionRiskType actionRiskType)
        {
            switch (actionRiskType)
            {
                case ActionRiskType.Goal:
                    return ActionRiskType.Goal;
                case ActionRiskType.CardRed:
                    return ActionRiskType.CardRed;
                case ActionRiskType.CardYellow:
                    return ActionRiskType.CardYellow;
                case ActionRiskType.Corner:
                    return ActionRiskType.Corner;
                case ActionRiskType.Penalty:
                    return ActionRiskType.Penalty;
                default:
                    throw new ArgumentOutOfRangeException(nameof(actionRiskType), actionRiskType, null);
            }
        }

        /// <summary>
        /// Six VAR risk types are accepted, with Unknown and None as separate values.
        /// </summary>
        public static VarRiskType Translate(VarRiskType varRiskType)
        {
            switch (varRiskType)
            {
                case VarRiskType.Unknown:
                    return VarRiskType.Unknown;
                case VarRiskType.Goal:
                    return VarRiskType.Goal;
                case VarRiskType.CardRed:
                    return VarRiskType.CardRed;
                case VarRiskType.Penalty:
                    return VarRiskType.Penalty;
                case VarRiskType.MistakenIdentity:
                    return VarRiskType.MistakenIdentity;
                case VarRiskType.None:
                    return VarRiskType.None;
                default:
                    throw new ArgumentOutOfRangeException(nameof(varRiskType), varRiskType, null);
            }
        }

        /// <summary>
        /// No null guard on period or on its Phase, so both must be set. The phase is built with an
        /// object initializer rather than the constructor that the Phase overload above uses.
        /// </summary>
        public static Period Translate(Models.Phases.Period period)
        {
            // Millisecond counts become TimeSpan values through FromMilliseconds. For example, a
            // LengthMilliseconds of 2,700,000 gives a length of 45 minutes, and a
            // StartTimeMilliseconds of 2,700,000 gives a start 45 minutes in.
            return new Period
            {
                Id = new Domain.Events.Phases.Phase()
                {
                    Number = period.Phase.Number,
                    Type = Translate(period.Phase.Type)
                },
                Length = TimeSpan.FromMilliseconds(period.LengthMilliseconds),
                StartTime = TimeSpan.FromMilliseconds(period.StartTimeMilliseconds)
            };
        }
    }
}
