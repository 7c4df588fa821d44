/*
 * Converts domain event and setup models, plus a few aggregator states, into the hub's own game
 * models. There is one Translate overload per source type, so callers pick the mapping by the
 * argument's type. Composite models such as game details, rules, teams, players and formations are
 * built by calling narrower overloads for their nested enums, statistics, staff and locations.
 * Every enum switch throws ArgumentOutOfRangeException for a value it does not list, so a member
 * added to a source enum fails here until a case is added. Every nullable-enum overload returns
 * null for null and otherwise defers to its non-nullable twin; several reference overloads also
 * return null for null, while others read their argument directly. The class has no fields, so
 * calls can be made in any order.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;
using QuadeTra.LiveStats.Football.Hubs.Games.Models;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Clocks;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Formations;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Phases;
using StatisticianRole = QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.StatisticianRole;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Translators
{
    /// <summary>
    /// All members are static mappings that share the name Translate. The compiler chooses the
    /// overload from the argument's static type, so passing the hub's own TeamId lands in the
    /// reverse mapping back to the domain TeamId rather than the forward one.
    /// </summary>
    public static class EventTranslator
    {
        /// <summary>
        /// Copies the identity and name fields as they are and passes the role through the private
        /// role check below. There is no null guard, so a null dto throws NullReferenceException on
        /// the first member access.
        /// </summary>
        public static Statistician Translate(Football.Domain.Events.Setup.Models.Statistician dto)
        {
            return new Statistician
            {
                Id = dto.Id,
                Role = Translate(dto.Role),
                Name = dto.Name,
                Surname = dto.Surname
            };
        }

        /// <summary>
        /// Because of the alias at the top of the file, StatisticianRole here is the domain enum
        /// itself, so the parameter and return types are the same. The switch only lets Operator
        /// and Caller through and rejects any other value.
        /// </summary>
        private static StatisticianRole Translate(Football.Domain.Events.Setup.Models.StatisticianRole dto)
        {
            switch (dto)
            {
                case Football.Domain.Events.Setup.Models.StatisticianRole.Operator:
                    return StatisticianRole.Operator;
                case Football.Domain.Events.Setup.Models.StatisticianRole.Caller:
                    return StatisticianRole.Caller;
                default:
                    // The exception carries the parameter name and the rejected value, the same
                    // pattern every switch in this class follows.
                    throw new ArgumentOutOfRangeException(nameof(dto), dto, null);
            }
        }

        /// <summary>
        /// Flat copy of the scheduling, venue and attendance fields, with the three enum fields
        /// sent through their own overloads. A null dto is not guarded. An unknown temperature
        /// unit, pitch condition or weather value aborts the whole translation with
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static GameDetails Translate(Football.Domain.Events.Setup.Models.GameDetails dto)
        {
            return new GameDetails
            {
                MatchId = dto.MatchId,
                ExternalId = dto.ExternalId,
                ScheduledOn = dto.ScheduledOn,
                CompetitionName = dto.CompetitionName,
                Number = dto.Number,
                Country = dto.Country,
                City = dto.City,
                Pitch = dto.Pitch,
                Venue = dto.Venue,
                Attendance = dto.Attendance,
                IsNeutralVenue = dto.IsNeutralVenue,
                IsConferenceGame = dto.IsConferenceGame,
                Temperature = dto.Temperature,
                TemperatureUnit = Translate(dto.TemperatureUnit),
                PitchCondition = Translate(dto.PitchCondition),
                WeatherCondition = Translate(dto.WeatherCondition),
            };
        }

        /// <summary>
        /// One-to-one mapping by member name. None is an explicit case rather than a fallback, so
        /// it round-trips while any unlisted numeric value throws.
        /// </summary>
        public static PitchCondition Translate(Football.Domain.Events.Setup.Models.PitchCondition dto)
        {
            switch (dto)
            {
                case Football.Domain.Events.Setup.Models.PitchCondition.Artificial:
                    return PitchCondition.Artificial;
                case Football.Domain.Events.Setup.Models.PitchCondition.Bad:
                    return PitchCondition.Bad;
                case Football.Domain.Events.Setup.Models.PitchCondition.Excellent:
                    return PitchCondition.Excellent;
                case Football.Domain.Events.Setup.Models.PitchCondition.Frozen:
                    return PitchCondition.Frozen;
                case Football.Domain.Events.Setup.Models.PitchCondition.Regular:
                    return PitchCondition.Regular;
                case Football.Domain.Events.Setup.Models.PitchCondition.WetFast:
                    return PitchCondition.WetFast;
                case Football.Domain.Events.Setup.Models.PitchCondition.WetSlow:
                    return PitchCondition.WetSlow;
                case Football.Domain.Events.Setup.Models.PitchCondition.None:
                    return PitchCondition.None;
                default:
                    throw new ArgumentOutOfRangeException(nameof(dto), dto, null);
            }
        }

        /// <summary>
        /// Nine named weather members map across by name, including None and Indoor; nothing is
        /// defaulted.
        /// </summary>
        public static WeatherCondition Translate(Football.Domain.Events.Setup.Models.WeatherCondition dto)
        {
            switch (dto)
            {
                case Football.Domain.Events.Setup.Models.WeatherCondition.None:
                    return WeatherCondition.None;
                case Football.Domain.Events.Setup.Models.WeatherCondition.Sunny:
                    return WeatherCondition.Sunny;
                case Football.Domain.Events.Setup.Models.WeatherCondition.Cloudy:
                    return WeatherCondition.Cloudy;
                case Football.Domain.Events.Setup.Models.WeatherCondition.Rainy:
                    return WeatherCondition.Rainy;
                case Football.Domain.Events.Setup.Models.WeatherCondition.Snowy:
                    return WeatherCondition.Snowy;
                case Football.Domain.Events.Setup.Models.WeatherCondition.Foggy:
                    return WeatherCondition.Foggy;
                case Football.Domain.Events.Setup.Models.WeatherCondition.PartlyCloudy:
                    return WeatherCondition.PartlyCloudy;
                case Football.Domain.Events.Setup.Models.WeatherCondition.Windy:
                    return WeatherCondition.Windy;
                case Football.Domain.Events.Setup.Models.WeatherCondition.Indoor:
                    return WeatherCondition.Indoor;
                default:
                    throw new ArgumentOutOfRangeException(nameof(dto), dto, null);
            }
        }

        /// <summary>
        /// Only Celsius and Fahrenheit are accepted and there is no None member to fall back on.
        /// Any other value throws, and with it the GameDetails translation that calls this.
        /// </summary>
        public static TemperatureUnit Translate(Football.Domain.Events.Setup.Models.TemperatureUnit dto)
        {
            switch (dto)
            {
                case Football.Domain.Events.Setup.Models.TemperatureUnit.Celsius:
                    return TemperatureUnit.Celsius;
                case Football.Domain.Events.Setup.Models.TemperatureUnit.Fahrenheit:
                    return TemperatureUnit.Fahrenheit;
                default:
                    throw new ArgumentOutOfRangeException(nameof(dto), dto, null);
            }
        }

        /// <summary>
        /// Keeps the referenced action id as it is and maps only its Before or After order, so the
        /// hub model points at the same action the domain event named.
        /// </summary>
        public static GameActionRelativePosition Translate(Football.Domain.Events.GameActionRelativePosition dto)
        {
            return new GameActionRelativePosition
            {
                GameActionId = dto.GameActionId,
                Order = Translate(dto.Order)
            };
        }

        /// <summary>
        /// Domain-to-hub team id, with None kept as its own value. The reverse direction is the
        /// overload taking the hub TeamId further down, and both switches must list the same
        /// members.
        /// </summary>
        public static TeamId Translate(Football.Domain.Events.TeamId dto)
        {
            switch (dto)
            {
                case Football.Domain.Events.TeamId.None:
                    return TeamId.None;
                case Football.Domain.Events.TeamId.TeamOne:
                    return TeamId.TeamOne;
                case Football.Domain.Events.TeamId.TeamTwo:
                    return TeamId.TeamTwo;
                default:
                    throw new ArgumentOutOfRangeException(nameof(dto), dto, null);
            }
        }

        /// <summary>
        /// Maps the four video review outcomes by name; any other value throws.
        /// </summary>
        public static VarOutcome Translate(Football.Domain.Events.VideoReviews.VarOutcome dto)
        {
            switch (dto)
            {
                case Football.Domain.Events.VideoReviews.VarOutcome.ActionOverturned:
                    return VarOutcome.ActionOverturned;
                case Football.Domain.Events.VideoReviews.VarOutcome.ActionStands:
                    return VarOutcome.ActionStands;
                case Football.Domain.Events.VideoReviews.VarOutcome.NewAction:
                    return VarOutcome.NewAction;
                case Football.Domain.Events.VideoReviews.VarOutcome.NoAction:
                    return VarOutcome.NoAction;
                default:
                    throw new ArgumentOutOfRangeException(nameof(dto), dto, null);
            }
        }

        /// <summary>
        /// Returns null when no reason is present, otherwise dispatches to the non-nullable
        /// overload below. dto.Value is a plain VarReason, so overload resolution picks the switch
        /// rather than recursing into this method.
        /// </summary>
        public static VarReason? Translate(Football.Domain.Events.VideoReviews.VarReason? dto)
        {
            if (!dto.HasValue)
            {
                return null;
            }

            return Translate(dto.Value);
        }

        /// <summary>
        /// Unknown is a named member and maps to the hub Unknown. It is not a catch-all, so
        /// unlisted numbers still throw.
        /// </summary>
        public static VarReason Translate(Football.Domain.Events.VideoReviews.VarReason dto)
        {
            switch (dto)
            {
                case Football.Domain.Events.VideoReviews.VarReason.Goal:
                    return VarReason.Goal;
                case Football.Domain.Events.VideoReviews.VarReason.Penalty:
                    return VarReason.Penalty;
                case Football.Domain.Events.VideoReviews.VarReason.RedCard:
                    return VarReason.RedCard;
                case Football.Domain.Events.VideoReviews.VarReason.MistakenIdentity:
                    return VarReason.MistakenIdentity;
                case Football.Domain.Events.VideoReviews.VarReason.Unknown:
                    return VarReason.Unknown;
                default:
                    throw new ArgumentOutOfRangeException(nameof(dto), dto, null);
            }
        }

        /// <summary>
        /// Same null-passing pattern as the VarReason wrapper, applied to free kick reasons.
        /// </summary>
        public static FreeKickReason? Translate(Football.Domain.Events.FreeKicks.FreeKickReason? dto)
        {
            if (!dto.HasValue)
            {
                return null;
            }

            return Translate(dto.Value);
        }

        /// <summary>
        /// Four reasons map by name; Foul and Offence stay distinct values in the hub model.
        /// </summary>
        public static FreeKickReason Translate(Football.Domain.Events.FreeKicks.FreeKickReason dto)
        {
            switch (dto)
            {
                case Football.Domain.Events.FreeKicks.FreeKickReason.Foul:
                    return FreeKickReason.Foul;
                case Football.Domain.Events.FreeKicks.FreeKickReason.Offence:
                    return FreeKickReason.Offence;
                case Football.Domain.Events.FreeKicks.FreeKickReason.Offside:
                    return FreeKickReason.Offside;
                case Football.Domain.Events.FreeKicks.FreeKickReason.Handball:
                    return FreeKickReason.Handball;
                default:
                    throw new ArgumentOutOfRangeException(nameof(dto), dto, null);
            }
        }

        /// <summary>
        /// Reverse mapping from the hub TeamId to the domain TeamId. Writing it as a switch keeps
        /// it independent of the numeric values of the two enums, so reordering members on either
        /// side does not change the result.
        /// </summary>
        public static Football.Domain.Events.TeamId Translate(TeamId dto)
        {
            switch (dto)
            {
                case TeamId.None:
                    return Football.Domain.Events.TeamId.None;
                case TeamId.TeamOne:
                    return Football.Domain.Events.TeamId.TeamOne;
                case TeamId.TeamTwo:
                    return Football.Domain.Events.TeamId.TeamTwo;
                default:
                    throw new ArgumentOutOfRangeException(nameof(dto), dto, null);
            }
        }

        /// <summary>
        /// Null stays null; any value goes through the domain-to-hub team switch above.
        /// </summary>
        public static TeamId? Translate(Football.Domain.Events.TeamId? dto)
        {
            if (!dto.HasValue)
            {
                return null;
            }

            return Translate(dto.Value);
        }

        /// <summary>
        /// Undefined is a real member and passes through as Undefined; only numbers outside the
        /// three named members throw.
        /// </summary>
        public static AttackDirection Translate(Football.Domain.Events.AttackDirection dto)
        {
            switch (dto)
            {
                case Football.Domain.Events.AttackDirection.ToLeft:
                    return AttackDirection.ToLeft;
                case Football.Domain.Events.AttackDirection.ToRight:
                    return AttackDirection.ToRight;
                case Football.Domain.Events.AttackDirection.Undefined:
                    return AttackDirection.Undefined;
                default:
                    throw new ArgumentOutOfRangeException(nameof(dto), dto, null);
            }
        }

        /// <summary>
        /// Builds hub rules in two steps. Rules.Default is seeded from clock direction, extra-time
        /// half minutes, golden goal and substitutions. The setters then assign the rule values the
        /// domain object carries, with durations converted from TimeSpan to whole milliseconds.
        /// </summary>
        public static Rules Translate(Football.Domain.Events.Setup.Models.Rules dto)
        {
            // ExtraTimeHalfLength.Minutes is the minutes component of the TimeSpan (0 to 59), not
            // TotalMinutes; for example, a 15-minute extra-time half passes 15. The full length is
            // stored separately in milliseconds a few lines down.
            var rules = Rules.Default(dto.IsClockRunningDownwards, dto.ExtraTimeHalfLength.Minutes, dto.IsGoldenGoalEnabled, dto.NumberOfSubstitutions);
            // These two setters assign values already given to Default, so the result holds the
            // domain values whatever Default does with those arguments.
            rules.NumberOfSubstitutions = dto.NumberOfSubstitutions;
            rules.IsGoldenGoalEnabled = dto.IsGoldenGoalEnabled;
            // TotalMilliseconds is a double and the cast truncates toward zero. A 45-minute half
            // gives 2,700,000; 45 minutes and 0.9999 seconds gives 2,700,999. Lengths must stay
            // below int.MaxValue milliseconds, about 24.8 days, to fit.
            rules.HalfLengthMilliseconds = (int)dto.HalfLength.TotalMilliseconds;
            rules.ExtraTimeHalfLengthMilliseconds = (int)dto.ExtraTimeHalfLength.TotalMilliseconds;
            rules.CanGameGoToExtraTime = dto.CanGameGoToExtraTime;
            rules.CanUsePenaltyShootOuts = dto.CanUsePenaltyShootOuts;
            rules.NumberOfPlayersOnField = dto.NumberOfPlayersOnField;
            rules.HalfTimeBreakLengthMilliseconds = (int)dto.HalfTimeBreakLength.TotalMilliseconds;
            // Sin bin and warm-up times use the same truncating conversion to milliseconds as the
            // half lengths.
            rules.SinBinTimeMilliseconds = (int)dto.SinBinTime.TotalMilliseconds;
            rules.WarmupTimeMilliseconds = (int)dto.WarmUpTime.TotalMilliseconds;
            // Each domain period goes through the Period overload below. Select throws
            // ArgumentNullException if AvailablePeriods itself is null, while a null element
            // becomes a null entry in the array. ToArray reads the sequence once, so later changes
            // to the domain collection do not show up in the rules.
            rules.AvailablePeriods = dto.AvailablePeriods.Select(Translate).ToArray();
            // EfficiencyFormula is copied as it is, with no parsing or validation here.
            rules.EfficiencyFormula = dto.EfficiencyFormula;
            return rules;
        }

        /// <summary>
        /// NotNullIfNotNull tells nullable analysis that a non-null period gives a non-null result.
        /// The string must match the parameter name, so renaming the parameter means updating the
        /// attribute.
        /// </summary>
        [return: System.Diagnostics.CodeAnalysis.NotNullIfNotNull("period")]
        public static Period Translate(Football.Domain.Events.Phases.Period period)
        {
            if (period == null)
            {
                return null;
            }

            // Target-typed new builds the hub Period from the translated id plus start time and
            // length in truncated milliseconds. For a period starting at 45:00 and lasting 45:00,
            // both ints are 2,700,000.
            return new(Translate(period.Id), (int)period.StartTime.TotalMilliseconds, (int)period.Length.TotalMilliseconds);
        }

        /// <summary>
        /// Copies the identity, personal and status fields of a match official as they are. The
        /// domain Type is matched to the hub OfficialType here. There is no null check, so a null
        /// dto throws.
        /// </summary>
        public static Official Translate(Football.Domain.Events.Setup.Models.Official dto)
        {
            return new Official
            {
                Id = dto.Id,
                ExternalId = dto.ExternalId,
                DateOfBirth = dto.DateOfBirth,
                Name = dto.Name,
                NationalityCodeIoc = dto.NationalityCodeIoc,
                OfficialType = Translate(dto.Type),
                PersonId = dto.PersonId,
                Surname = dto.Surname,
                InternationalName = dto.InternationalName,
                InternationalSurname = dto.InternationalSurname,
                NickName = dto.NickName,
                IsActive = dto.IsActive
            };
        }

        /// <summary>
        /// Converts an aggregator phase, whose Type is the domain PhaseType, into the hub Phase
        /// with the same number. The type switch is written inline rather than through the private
        /// PhaseType overload, so a new phase type must be added in both places.
        /// </summary>
        public static Phase Translate(Football.Aggregators.Phase dto)
        {
            switch (dto.Type)
            {
                case Football.Domain.Events.Phases.PhaseType.Regular:
                    return new Phase(dto.Number, PhaseType.Regular);
                case Football.Domain.Events.Phases.PhaseType.ExtraTime:
                    return new Phase(dto.Number, PhaseType.ExtraTime);
                case Football.Domain.Events.Phases.PhaseType.Shootout:
                    return new Phase(dto.Number, PhaseType.Shootout);
                default:
                    // Here the exception reports the whole phase object as the actual value, not
                    // just its type.
                    throw new ArgumentOutOfRangeException(nameof(dto), dto, null);
            }
        }

        /// <summary>
        /// Aggregator period states map one for one to hub phase states; Confirmed is separate from
        /// Ended and both are kept.
        /// </summary>
        public static PhaseState Translate(Football.Aggregators.ActivePeriod.PeriodState dto)
        {
            switch (dto)
            {
                case Football.Aggregators.ActivePeriod.PeriodState.Pending:
                    return PhaseState.Pending;
                case Football.Aggregators.ActivePeriod.PeriodState.InProgress:
                    return PhaseState.InProgress;
                case Football.Aggregators.ActivePeriod.PeriodState.Ended:
                    return PhaseState.Ended;
                case Football.Aggregators.ActivePeriod.PeriodState.Confirmed:
                    return PhaseState.Confirmed;
                default:
                    throw new ArgumentOutOfRangeException(nameof(dto), dto, null);
            }
        }

        /// <summary>
        /// Six official roles map by name, with the two assistant referees as separate values.
        /// </summary>
        public static OfficialType Translate(Football.Domain.Events.Setup.Models.OfficialType officialType)
        {
            switch (officialType)
            {
                case Football.Domain.Events.Setup.Models.OfficialType.Referee:
                    return OfficialType.Referee;
                case Football.Domain.Events.Setup.Models.OfficialType.AssistantReferee1:
                    return OfficialType.AssistantReferee1;
                case Football.Domain.Events.Setup.Models.OfficialType.AssistantReferee2:
                    return OfficialType.AssistantReferee2;
                case Football.Domain.Events.Setup.Models.OfficialType.FourthOfficial:
                    return OfficialType.FourthOfficial;
                case Football.Domain.Events.Setup.Models.OfficialType.MatchCommissioner:
                    return OfficialType.MatchCommissioner;
                case Football.Domain.Events.Setup.Models.OfficialType.AlternateOfficial:
                    return OfficialType.AlternateOfficial;
                default:
                    throw new ArgumentOutOfRangeException(nameof(officialType), officialType, null);
            }
        }

        /// <summary>
        /// Null in gives null out; otherwise this is a field-by-field copy. Position goes through
        /// the playing-position overloads. CompetitionStatistics goes through the private
        /// statistics overload, which turns a missing record into null rather than throwing.
        /// </summary>
        public static Player Translate(Football.Domain.Events.Setup.Models.Player model)
        {
            if (model == null)
            {
                return null;
            }

            return new Player
            {
                NationalityCodeIoc = model.NationalityCodeIoc,
                ExternalId = model.ExternalId,
                DateOfBirth = model.DateOfBirth,
                Id = model.Id,
                IsActive = model.IsActive,
                IsCaptain = model.IsCaptain,
                IsStarter = model.IsStarter,
                Name = model.Name,
                PersonId = model.PersonId,
                PlayingNumber = model.PlayingNumber,
                Surname = model.Surname,
                InternationalName = model.InternationalName,
                InternationalSurname = model.InternationalSurname,
                NickName = model.NickName,
                Position = Translate(model.Position),
                CompetitionStatistics = Translate(model.CompetitionStatistics),
            };
        }

        /// <summary>
        /// Copies goals and the win, draw and loss counters together with their goalkeeper
        /// variants. Null stays null, so a player without competition statistics still translates.
        /// </summary>
        [return: System.Diagnostics.CodeAnalysis.NotNullIfNotNull("statistics")]
        private static Statistics Translate(Football.Domain.Events.Setup.Models.Statistics statistics)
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
                LossesAsGk = statistics.LossesAsGk,
                WinsAsGk = statistics.WinsAsGk,
                DrawsAsGk = statistics.DrawsAsGk
            };
        }

        /// <summary>
        /// Lifts the position switch over nullable input: null gives null, and a value goes through
        /// source.Value to the switch below.
        /// </summary>
        [return: System.Diagnostics.CodeAnalysis.NotNullIfNotNull("source")]
        private static PlayingPosition? Translate(Football.Domain.Events.Setup.Models.PlayingPosition? source)
        {
            return source != null ? Translate(source.Value) : null;
        }

        /// <summary>
        /// Nineteen named positions map by name, covering detailed roles such as LeftWingBack as
        /// well as broad groups such as Forward, Defender and Midfielder.
        /// </summary>
        private static PlayingPosition Translate(Football.Domain.Events.Setup.Models.PlayingPosition source)
        {
            switch (source)
            {
                case Football.Domain.Events.Setup.Models.PlayingPosition.Striker:
                    return PlayingPosition.Striker;
                case Football.Domain.Events.Setup.Models.PlayingPosition.LeftWinger:
                    return PlayingPosition.LeftWinger;
                case Football.Domain.Events.Setup.Models.PlayingPosition.RightWinger:
                    return PlayingPosition.RightWinger;
                case Football.Domain.Events.Setup.Models.PlayingPosition.LeftForward:
                    return PlayingPosition.LeftForward;
                case Football.Domain.Events.Setup.Models.PlayingPosition.RightForward:
                    return PlayingPosition.RightForward;
                case Football.Domain.Events.Setup.Models.PlayingPosition.CenterAttackingMidfield:
                    return PlayingPosition.CenterAttackingMidfield;
                case Football.Domain.Events.Setup.Models.PlayingPosition.CenterDefensiveMidfield:
                    return PlayingPosition.CenterDefensiveMidfield;
                case Football.Domain.Events.Setup.Models.PlayingPosition.LeftMidfield:
                    return PlayingPosition.LeftMidfield;
                case Football.Domain.Events.Setup.Models.PlayingPosition.RightMidfield:
                    return PlayingPosition.RightMidfield;
                case Football.Domain.Events.Setup.Models.PlayingPosition.CenterMidfield:
                    return PlayingPosition.CenterMidfield;
                case Football.Domain.Events.Setup.Models.PlayingPosition.LeftBack:
                    return PlayingPosition.LeftBack;
                case Football.Domain.Events.Setup.Models.PlayingPosition.RightBack:
                    return PlayingPosition.RightBack;
                case Football.Domain.Events.Setup.Models.PlayingPosition.RightWingBack:
                    return PlayingPosition.RightWingBack;
                case Football.Domain.Events.Setup.Models.PlayingPosition.LeftWingBack:
                    return PlayingPosition.LeftWingBack;
                case Football.Domain.Events.Setup.Models.PlayingPosition.CenterBack:
                    return PlayingPosition.CenterBack;
                case Football.Domain.Events.Setup.Models.PlayingPosition.GoalKeeper:
                    return PlayingPosition.GoalKeeper;
                case Football.Domain.Events.Setup.Models.PlayingPosition.Forward:
                    return PlayingPosition.Forward;
                case Football.Domain.Events.Setup.Models.PlayingPosition.Defender:
                    return PlayingPosition.Defender;
                case Football.Domain.Events.Setup.Models.PlayingPosition.Midfielder:
                    return PlayingPosition.Midfielder;
                default:
                    throw new ArgumentOutOfRangeException(nameof(source), source, null);
            }
        }

        /// <summary>
        /// Five zones, from None through Offensive, map by name; None is a valid value, not an
        /// error.
        /// </summary>
        public static DangerZone Translate(Football.Domain.Events.BallHandling.DangerZone source)
        {
            switch (source)
            {
                case Football.Domain.Events.BallHandling.DangerZone.None:
                    return DangerZone.None;
                case Football.Domain.Events.BallHandling.DangerZone.Defensive:
                    return DangerZone.Defensive;
                case Football.Domain.Events.BallHandling.DangerZone.DefensiveMidfield:
                    return DangerZone.DefensiveMidfield;
                case Football.Domain.Events.BallHandling.DangerZone.OffensiveMidfield:
                    return DangerZone.OffensiveMidfield;
                case Football.Domain.Events.BallHandling.DangerZone.Offensive:
                    return DangerZone.Offensive;
                default:
                    throw new ArgumentOutOfRangeException(nameof(source), source, null);
            }
        }

        /// <summary>
        /// Null gives null. Otherwise the method copies identifiers, names, codes and colours, with
        /// DwhTeamId renamed to DwhId, and maps the nested staff, advantage and both statistics
        /// records. Staff must not be null, since Select throws ArgumentNullException on a null
        /// sequence; null staff members become null entries.
        /// </summary>
        [return: System.Diagnostics.CodeAnalysis.NotNullIfNotNull("source")]
        public static Team Translate(Football.Domain.Events.Setup.Models.TeamDetails source)
        {
            return source != null
                ? new Team
                {
                    DwhId = source.DwhTeamId,
                    ExternalId = source.ExternalId,
                    Name = source.Name, 
                    ShortName = source.ShortName, 
                    ShortTeamCode = source.ShortTeamCode,
                    LongTeamCode = source.LongTeamCode,
                    Staff = source.Staff.Select(Translate).ToArray(),
                    PrimaryColor = source.PrimaryColor,
                    SecondaryColor = source.SecondaryColor,
                    TeamAdvantage = Translate(source.TeamAdvantage),
                    IsExhibitionGame = source.IsExhibitionGame,
                    ConferenceStatistics = Translate(source.ConferenceStatistics),
                    CompetitionStatistics = Translate(source.CompetitionStatistics)
                }
                : null;
        }

        /// <summary>
        /// Holds the wins, losses and draws of a team. It returns null for null, so a team without
        /// conference or competition statistics still translates.
        /// </summary>
        private static TeamStatistics Translate(Football.Domain.Events.Setup.Models.TeamStatistics teamStatistics)
        {
            if (teamStatistics == null)
            {
                return null;
            }

            return new TeamStatistics
            {
                Wins = teamStatistics.Wins,
                Losses = teamStatistics.Losses,
                Draws = teamStatistics.Draws
            };
        }

        /// <summary>
        /// Home, Away and None map by name; None is a regular value.
        /// </summary>
        public static TeamAdvantage Translate(Football.Domain.Events.TeamAdvantage source)
        {
            switch (source)
            {
                case Football.Domain.Events.TeamAdvantage.None:
                    return TeamAdvantage.None;
                case Football.Domain.Events.TeamAdvantage.Home:
                    return TeamAdvantage.Home;
                case Football.Domain.Events.TeamAdvantage.Away:
                    return TeamAdvantage.Away;
                default:
                    throw new ArgumentOutOfRangeException(nameof(source), source, null);
            }
        }

        /// <summary>
        /// Null gives null; otherwise a flat copy of the staff member, with Type checked by the
        /// staff type switch.
        /// </summary>
        [return: System.Diagnostics.CodeAnalysis.NotNullIfNotNull("source")]
        private static Staff Translate(Football.Domain.Events.Setup.Models.Staff source)
        {
            return source != null
                ? new Staff
                {
                    Id = source.Id,
                    ExternalId = source.ExternalId,
                    DateOfBirth = source.DateOfBirth,
                    PersonId = source.PersonId,
                    Name = source.Name,
                    Surname = source.Surname,
                    InternationalName = source.InternationalName,
                    InternationalSurname = source.InternationalSurname,
                    NickName = source.NickName,
                    NationalityCodeIoc = source.NationalityCodeIoc,
                    Type = Translate(source.Type),
                    IsActive = source.IsActive
                }
                : null;
        }

        /// <summary>
        /// Only Coach and AssistantCoach are listed, so any other staff type throws and stops the
        /// whole team translation.
        /// </summary>
        private static StaffType Translate(Football.Domain.Events.Setup.Models.StaffType staffType)
        {
            switch (staffType)
            {
                case Football.Domain.Events.Setup.Models.StaffType.Coach:
                    return StaffType.Coach;
                case Football.Domain.Events.Setup.Models.StaffType.AssistantCoach:
                    return StaffType.AssistantCoach;
                default:
                    throw new ArgumentOutOfRangeException(nameof(staffType), staffType, null);
            }
        }

        /// <summary>
        /// The formation name is copied and each player location is mapped, with the array keeping
        /// the domain order. A null PlayerLocations makes Select throw, while a null formation
        /// simply gives null.
        /// </summary>
        [return: System.Diagnostics.CodeAnalysis.NotNullIfNotNull("model")]
        public static TeamFormation Translate(Football.Domain.Events.Setup.Models.TeamFormation model)
        {
            if (model == null)
            {
                return null;
            }

            return new TeamFormation
            {
                 Name = model.Name,
                 PlayerLocations = model.PlayerLocations.Select(Translate).ToArray()
            };
        }

        /// <summary>
        /// Joins a player id with a pitch location and a position. Location and Position each go
        /// through their own overloads, and a null location stays null.
        /// </summary>
        [return: System.Diagnostics.CodeAnalysis.NotNullIfNotNull("model")]
        private static PlayerFormationLocation Translate(Football.Domain.Events.Setup.Models.PlayerFormationLocation model)
        {
            if (model == null)
            {
                return null;
            }

            return new PlayerFormationLocation
            {
                PlayerId = model.PlayerId,
                Location = Translate(model.Location),
                Position = Translate(model.Position),
            };
        }

        /// <summary>
        /// Copies the X and Y coordinates unchanged, with no scaling or range check, so the hub
        /// location uses the same coordinate values as the domain one.
        /// </summary>
        [return: System.Diagnostics.CodeAnalysis.NotNullIfNotNull("model")]
        public static Models.Location Translate(Football.Domain.Events.Location model)
        {
            if (model == null)
            {
                return null;
            }

            return new Models.Location
            {
                Y = model.Y,
                X = model.X
            };
        }

        /// <summary>
        /// Keeps the phase number and maps the type through the private PhaseType switch. Unlike
        /// the aggregator phase overload above, this one accepts null and returns null.
        /// </summary>
        [return: System.Diagnostics.CodeAnalysis.NotNullIfNotNull("model")]
        public static Models.Phases.Phase Translate(Football.Domain.Events.Phases.Phase model)
        {
            return model != null ? new Models.Phases.Phase(model.Number, Translate(model.Type)) : null;
        }

        /// <summary>
        /// Shared by the domain phase overload. The same three members also appear in the inline
        /// switch of the aggregator phase overload.
        /// </summary>
        private static PhaseType Translate(Football.Domain.Events.Phases.PhaseType phaseType)
        {
            switch (phaseType)
            {
                case Football.Domain.Events.Phases.PhaseType.Regular:
                    return PhaseType.Regular;
                case Football.Domain.Events.Phases.PhaseType.ExtraTime:
                    return PhaseType.ExtraTime;
                case Football.Domain.Events.Phases.PhaseType.Shootout:
                    return PhaseType.Shootout;
                default:
                    throw new ArgumentOutOfRangeException(nameof(phaseType), phaseType, null);
            }
        }

        /// <summary>
        /// Combines a domain game time with a wall-clock instant supplied by the caller. actualTime
        /// is not read from the model, so the caller decides which moment is recorded. Phase goes
        /// through the domain phase overload, so a null phase yields a null Phase rather than an
        /// exception.
        /// </summary>
        [return: System.Diagnostics.CodeAnalysis.NotNullIfNotNull("model")]
        public static GameTime Translate(Football.Domain.Events.GameTime model, DateTime actualTime)
        {
            if (model == null)
            {
                return null;
            }

            // Time is truncated to whole milliseconds: 23 minutes 12.5 seconds gives 1,392,500.
            return new GameTime
            {
                Phase = Translate(model.Phase),
                GameTimeMilliSeconds = (int)model.Time.TotalMilliseconds,
                ActualTimeUtc = actualTime
            };
        }

        /// <summary>
        /// Six goal net sections, three top and three bottom, map by name.
        /// </summary>
        public static GoalNetSection Translate(Football.Domain.Events.Goals.GoalNetSection location)
        {
            switch (location)
            {
                case Football.Domain.Events.Goals.GoalNetSection.TopLeft:
                    return GoalNetSection.TopLeft;
                case Football.Domain.Events.Goals.GoalNetSection.TopCenter:
                    return GoalNetSection.TopCenter;
                case Football.Domain.Events.Goals.GoalNetSection.TopRight:
                    return GoalNetSection.TopRight;
                case Football.Domain.Events.Goals.GoalNetSection.BottomLeft:
                    return GoalNetSection.BottomLeft;
                case Football.Domain.Events.Goals.GoalNetSection.BottomCenter:
                    return GoalNetSection.BottomCenter;
                case Football.Domain.Events.Goals.GoalNetSection.BottomRight:
                    return GoalNetSection.BottomRight;
                default:
                    throw new ArgumentOutOfRangeException(nameof(location), location, null);
            }
        }

        /// <summary>
        /// location.Value dispatches to the switch above rather than back into this method; null
        /// returns null.
        /// </summary>
        public static GoalNetSection? Translate(Football.Domain.Events.Goals.GoalNetSection? location)
        {
            if (location == null)
            {
                return null;
            }

            return Translate(location.Value);
        }

        /// <summary>
        /// Right foot, left foot, head and other map by name.
        /// </summary>
        public static GoalScoringBodyPart Translate(Football.Domain.Events.Goals.GoalScoringBodyPart bodyPart)
        {
            switch (bodyPart)
            {
                case Football.Domain.Events.Goals.GoalScoringBodyPart.RightFoot:
                    return GoalScoringBodyPart.RightFoot;
                case Football.Domain.Events.Goals.GoalScoringBodyPart.LeftFoot:
                    return GoalScoringBodyPart.LeftFoot;
                case Football.Domain.Events.Goals.GoalScoringBodyPart.Head:
                    return GoalScoringBodyPart.Head;
                case Football.Domain.Events.Goals.GoalScoringBodyPart.Other:
                    return GoalScoringBodyPart.Other;
                default:
                    throw new ArgumentOutOfRangeException(nameof(bodyPart), bodyPart, null);
            }
        }

        /// <summary>
        /// A null body part passes through as null.
        /// </summary>
        public static GoalScoringBodyPart? Translate(Football.Domain.Events.Goals.GoalScoringBodyPart? bodyPart)
        {
            if (bodyPart == null)
            {
                return null;
            }

            return Translate(bodyPart.Value);
        }

        /// <summary>
        /// Same wrapper pattern with the null test inverted: a value is translated, and null falls
        /// through to the final return.
        /// </summary>
        public static BookingReason? Translate(Football.Domain.Events.Cards.BookingReason? reason)
        {
            if (reason != null)
            {
                return Translate(reason.Value);
            }

            return null;
        }

        /// <summary>
        /// Twenty-three booking reasons map one to one by name. Each case is an exact match, so the
        /// order of the cases does not matter.
        /// </summary>
        public static BookingReason Translate(Football.Domain.Events.Cards.BookingReason reason)
        {
            switch (reason)
            {
                case Football.Domain.Events.Cards.BookingReason.DeniedGoalscoringChance:
                    return BookingReason.DeniedGoalscoringChance;
                case Football.Domain.Events.Cards.BookingReason.Dissent:
                    return BookingReason.Dissent;
                case Football.Domain.Events.Cards.BookingReason.SeriousFoulPlay:
                    return BookingReason.SeriousFoulPlay;
                case Football.Domain.Events.Cards.BookingReason.ViolentConduct:
                    return BookingReason.ViolentConduct;
                case Football.Domain.Events.Cards.BookingReason.TimeWasting:
                    return BookingReason.TimeWasting;
                case Football.Domain.Events.Cards.BookingReason.PersistentInfringement:
                    return BookingReason.PersistentInfringement;
                case Football.Domain.Events.Cards.BookingReason.Unsporting:
                    return BookingReason.Unsporting;
                case Football.Domain.Events.Cards.BookingReason.Fighting:
                    return BookingReason.Fighting;
                case Football.Domain.Events.Cards.BookingReason.Straight:
                    return BookingReason.Straight;
                case Football.Domain.Events.Cards.BookingReason.RefereeAssault:
                    return BookingReason.RefereeAssault;
                case Football.Domain.Events.Cards.BookingReason.AbusiveLanguage:
                    return BookingReason.AbusiveLanguage;
                case Football.Domain.Events.Cards.BookingReason.Spitting:
                    return BookingReason.Spitting;
                case Football.Domain.Events.Cards.BookingReason.FailToRespectDistance:
                    return BookingReason.FailToRespectDistance;
                case Football.Domain.Events.Cards.BookingReason.ReenterField:
                    return BookingReason.ReenterField;
                case Football.Domain.Events.Cards.BookingReason.LeaveField:
                    return BookingReason.LeaveField;
                case Football.Domain.Events.Cards.BookingReason.DeniedGoalscoringChanceInPenaltyArea:
                    return BookingReason.DeniedGoalscoringChanceInPenaltyArea;
                case Football.Domain.Events.Cards.BookingReason.TeamOfficialCaution:
                    return BookingReason.TeamOfficialCaution;
                case Football.Domain.Events.Cards.BookingReason.EnterRefereeRestrictedArea:
                    return BookingReason.EnterRefereeRestrictedArea;
                case Football.Domain.Events.Cards.BookingReason.ExcessiveVARSignal:
                    return BookingReason.ExcessiveVARSignal;
                case Football.Domain.Events.Cards.BookingReason.DeniedGoalscoringChanceHandball:
                    return BookingReason.DeniedGoalscoringChanceHandball;
                case Football.Domain.Events.Cards.BookingReason.DeniedGoalscoringChanceOutsidePenaltyArea:
                    return BookingReason.DeniedGoalscoringChanceOutsidePenaltyArea;
                case Football.Domain.Events.Cards.BookingReason.TeamOfficialSendOff:
                    return BookingReason.TeamOfficialSendOff;
                case Football.Domain.Events.Cards.BookingReason.EnteringVideoOperationRoom:
                    return BookingReason.EnteringVideoOperationRoom;
                default:
                    throw new ArgumentOutOfRangeException(nameof(reason), reason, null);
            }
        }

        /// <summary>
        /// Yellow, Red, SecondYellow and SinBin stay separate values, so a second yellow is not
        /// folded into Red here.
        /// </summary>
        public static CardType Translate(Football.Domain.Events.Cards.CardType cardType)
        {
            switch (cardType)
            {
                case Football.Domain.Events.Cards.CardType.Yellow:
                    return CardType.Yellow;
                case Football.Domain.Events.Cards.CardType.Red:
                    return CardType.Red;
                case Football.Domain.Events.Cards.CardType.SecondYellow:
                    return CardType.SecondYellow;
                case Football.Domain.Events.Cards.CardType.SinBin:
                    return CardType.SinBin;
                default:
                    throw new ArgumentOutOfRangeException(nameof(cardType), cardType, null);
            }
        }

        /// <summary>
        /// Three shot outcomes map by name: off target, on target and blocked.
        /// </summary>
        public static ShotOutcome Translate(Football.Domain.Events.Shots.ShotOutcome outcome)
        {
            switch (outcome)
            {
                case Football.Domain.Events.Shots.ShotOutcome.OffTarget:
                    return ShotOutcome.OffTarget;
                case Football.Domain.Events.Shots.ShotOutcome.OnTarget:
                    return ShotOutcome.OnTarget;
                case Football.Domain.Events.Shots.ShotOutcome.Blocked:
                    return ShotOutcome.Blocked;
                default:
                    throw new ArgumentOutOfRangeException(nameof(outcome), outcome, null);
            }
        }

        /// <summary>
        /// Derives the save kind from two inputs. A null wasSaved gives null and false gives
        /// NoSave. True gives TeamSave when isTeamSave is set and GoalKeeperSave otherwise.
        /// isTeamSave only matters when wasSaved is true.
        /// </summary>
        public static ShotSave? Translate(bool? wasSaved, bool isTeamSave)
        {
            if (wasSaved == null)
            {
                return null;
            }

            // This check comes before isTeamSave, so a shot that was not saved is NoSave even when
            // isTeamSave is true.
            if (wasSaved == false)
            {
                return ShotSave.NoSave;
            }

            if (isTeamSave)
            {
                return ShotSave.TeamSave;
            }

            // Reached only with wasSaved true and isTeamSave false, which yields GoalKeeperSave.
            return wasSaved.Value ? ShotSave.GoalKeeperSave : ShotSave.NoSave;
        }

        /// <summary>
        /// Value-first wrapper: zone.Value goes to the non-nullable switch below, and null falls
        /// through to the final return.
        /// </summary>
        public static ShotOutcomeZone? Translate(Football.Domain.Events.Shots.ShotOutcomeZone? zone)
        {
            if (zone != null)
            {
                return Translate(zone.Value);
            }

            return null;
        }

        /// <summary>
        /// Fourteen zones map by name in three groups: six goal net, three woodwork and five out.
        /// </summary>
        public static ShotOutcomeZone Translate(Football.Domain.Events.Shots.ShotOutcomeZone zone)
        {
            switch (zone)
            {
                case Football.Domain.Events.Shots.ShotOutcomeZone.GoalNetTopLeft:
                    return ShotOutcomeZone.GoalNetTopLeft;
                case Football.Domain.Events.Shots.ShotOutcomeZone.GoalNetTopCenter:
                    return ShotOutcomeZone.GoalNetTopCenter;
                case Football.Domain.Events.Shots.ShotOutcomeZone.GoalNetTopRight:
                    return ShotOutcomeZone.GoalNetTopRight;
                case Football.Domain.Events.Shots.ShotOutcomeZone.GoalNetBottomLeft:
                    return ShotOutcomeZone.GoalNetBottomLeft;
                case Football.Domain.Events.Shots.ShotOutcomeZone.GoalNetBottomCenter:
                    return ShotOutcomeZone.GoalNetBottomCenter;
                case Football.Domain.Events.Shots.ShotOutcomeZone.GoalNetBottomRight:
                    return ShotOutcomeZone.GoalNetBottomRight;
                case Football.Domain.Events.Shots.ShotOutcomeZone.WoodworkLeft:
                    return ShotOutcomeZone.WoodworkLeft;
                case Football.Domain.Events.Shots.ShotOutcomeZone.WoodworkTop:
                    return ShotOutcomeZone.WoodworkTop;
                case Football.Domain.Events.Shots.ShotOutcomeZone.WoodworkRight:
                    return ShotOutcomeZone.WoodworkRight;
                case Football.Domain.Events.Shots.ShotOutcomeZone.OutLeft:
                    return ShotOutcomeZone.OutLeft;
                case Football.Domain.Events.Shots.ShotOutcomeZone.OutLeftTop:
                    return ShotOutcomeZone.OutLeftTop;
                case Football.Domain.Events.Shots.ShotOutcomeZone.OutTop:
                    return ShotOutcomeZone.OutTop;
                case Football.Domain.Events.Shots.ShotOutcomeZone.OutRightTop:
                    return ShotOutcomeZone.OutRightTop;
                case Football.Domain.Events.Shots.ShotOutcomeZone.OutRight:
                    return ShotOutcomeZone.OutRight;
                default:
                    throw new ArgumentOutOfRangeException(nameof(zone), zone, null);
            }
        }

        /// <summary>
        /// Nullable penalty reason: null stays null, and a value goes to the switch below.
        /// </summary>
        public static PenaltyReason? Translate(Football.Domain.Events.Penalties.PenaltyReason? reason)
        {
            if (reason != null)
            {
                return Translate(reason.Value);
            }

            return null;
        }

        /// <summary>
        /// Foul, Offence and Handball map by name.
        /// </summary>
        public static PenaltyReason Translate(Football.Domain.Events.Penalties.PenaltyReason reason)
        {
            switch (reason)
            {
                case Football.Domain.Events.Penalties.PenaltyReason.Foul:
                    return PenaltyReason.Foul;
                case Football.Domain.Events.Penalties.PenaltyReason.Offence:
                    return PenaltyReason.Offence;
                case Football.Domain.Events.Penalties.PenaltyReason.Handball:
                    return PenaltyReason.Handball;
                default:
                    throw new ArgumentOutOfRangeException(nameof(reason), reason, null);
            }
        }

        /// <summary>
        /// Nullable penalty outcome: null stays null, and a value goes to the switch below.
        /// </summary>
        public static PenaltyOutcome? Translate(Football.Domain.Events.Penalties.PenaltyOutcome? outcome)
        {
            if (outcome != null)
            {
                return Translate(outcome.Value);
            }

            return null;
        }

        /// <summary>
        /// ShotOff, ShotOn and Goal map by name; Goal is its own outcome rather than a kind of
        /// ShotOn.
        /// </summary>
        public static PenaltyOutcome Translate(Football.Domain.Events.Penalties.PenaltyOutcome outcome)
        {
            switch (outcome)
            {
                case Football.Domain.Events.Penalties.PenaltyOutcome.ShotOff:
                    return PenaltyOutcome.ShotOff;
                case Football.Domain.Events.Penalties.PenaltyOutcome.ShotOn:
                    return PenaltyOutcome.ShotOn;
                case Football.Domain.Events.Penalties.PenaltyOutcome.Goal:
                    return PenaltyOutcome.Goal;
                default:
                    throw new ArgumentOutOfRangeException(nameof(outcome), outcome, null);
            }
        }

        /// <summary>
        /// Before and After map by name; the relative-position mapping uses this to place an action
        /// next to the referenced one.
        /// </summary>
        public static RelativeOrder Translate(Football.Domain.Events.RelativeOrder relativeOrder)
        {
            switch (relativeOrder)
            {
                case Football.Domain.Events.RelativeOrder.Before:
                    return RelativeOrder.Before;
                case Football.Domain.Events.RelativeOrder.After:
                    return RelativeOrder.After;
                default:
                    throw new ArgumentOutOfRangeException(nameof(relativeOrder), relativeOrder, null);
            }
        }

        /// <summary>
        /// Delay reasons map by name to the hub GameDelayReason, with any unlisted value rejected.
        /// </summary>
        public static GameDelayReason Translate(Football.Domain.Events.Phases.GameDelayReason reason)
        {
            switch (reason)
            {
                case Football.Domain.Events.Phases.GameDelayReason.Early:
                    return GameDelayReason.Early;
                case Football.Domain.Events.Phases.GameDelayReason.PreviousGame:
                    return GameDelayReason.PreviousGame;
                case Football.Domain.Events.Phases.GameDelayReason.TeamLate:
                    return GameDelayReason.TeamLate;
                case Football.Domain.Events.Phases.GameDelayReason.Equipment:
                    return GameDelayReason.Equipment;
                case Football.Domain.Events.Phases.GameDelayReason.Medical:
                    return GameDelayReason.Medical;
                case Football.Domain.Events.Phases.GameDelayReason.Spectator:
                    return GameDelayReason.Spectator;
                case Football.Domain.Events.Phases.GameDelayReason.Venue:
                    return GameDelayReason.Venue;
                case Football.Domain.Events.Phases.GameDelayReason.Weather:
                    return GameDelayReason.Weather;
                // The single rename in this switch: the domain Officials becomes the hub
                // OfficialsLate.
                case Football.Domain.Events.Phases.GameDelayReason.Officials:
                    return GameDelayReason.OfficialsLate;
                case Football.Domain.Events.Phases.GameDelayReason.Violence:
                    return GameDelayReason.Violence;
                default:
                    throw new ArgumentOutOfRangeException(nameof(reason), reason, null);
            }
        }
        
        /// <summary>
        /// Interrupt reasons are mapped into the same hub GameDelayReason enum, so delays and
        /// interruptions share one set of values. The six names shared with the delay overload map
        /// across directly.
        /// </summary>
        public static GameDelayReason Translate(Football.Domain.Events.Phases.GameInterruptReason reason)
        {
            switch (reason)
            {
                case Football.Domain.Events.Phases.GameInterruptReason.Equipment:
                    return GameDelayReason.Equipment;
                case Football.Domain.Events.Phases.GameInterruptReason.Medical:
                    return GameDelayReason.Medical;
                case Football.Domain.Events.Phases.GameInterruptReason.Spectator:
                    return GameDelayReason.Spectator;
                case Football.Domain.Events.Phases.GameInterruptReason.Venue:
                    return GameDelayReason.Venue;
                case Football.Domain.Events.Phases.GameInterruptReason.Weather:
                    return GameDelayReason.Weather;
                case Football.Domain.Events.Phases.GameInterruptReason.Violence:
                    return GameDelayReason.Violence;
                // DrinksBreak is produced only by this overload in this class; the delay overload
                // has no such case.
                case Football.Domain.Events.Phases.GameInterruptReason.DrinksBreak:
                    return GameDelayReason.DrinksBreak;
                default:
                    throw new ArgumentOutOfRangeException(nameof(reason), reason, null);
            }
        }

        /// <summary>
        /// EarlyEnd and Abandon stay distinct in the hub model.
        /// </summary>
        public static GameAbandonType Translate(Football.Domain.Events.Phases.GameAbandonType type)
        {
            switch (type)
            {
                case Football.Domain.Events.Phases.GameAbandonType.EarlyEnd:
                    return GameAbandonType.EarlyEnd;
                case Football.Domain.Events.Phases.GameAbandonType.Abandon:
                    return GameAbandonType.Abandon;
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        /// <summary>
        /// Expands a flags value of unreliable stats into one capture state per tracked stat type,
        /// in a fixed order: score, yellow card, red card, corner and game time. A set bit marks
        /// that stat Unreliable and a clear bit marks it Reliable, so a zero input reports all five
        /// as Reliable.
        /// </summary>
        public static StatsCaptureState[] Translate(Football.Domain.Events.StatsTypes unreliableStats)
        {
            // Local function that captures unreliableStats and builds one entry by testing the bit
            // whose position equals the StatsType value.
            StatsCaptureState Build(StatsType statsType)
            {
                // The bit position comes from the enum value: a StatsType with value 3 tests 1 <<
                // 3, mask 8. The domain StatsTypes flags therefore have to follow the StatsType
                // numbering. C# uses only the low five bits of an int shift count, so values must
                // stay under 32.
                var flag = (Football.Domain.Events.StatsTypes)(1 << (int)statsType);
                // Masking with the single-bit flag isolates one stat, so other bits in
                // unreliableStats do not affect this entry. With unreliableStats equal to 8, a
                // stat whose value is 3 is Unreliable and one whose value is 2 is Reliable.
                return new StatsCaptureState
                {
                    StatsType = statsType,
                    State = (unreliableStats & flag) == 0 ? CaptureState.Reliable : CaptureState.Unreliable
                };
            }

            // Only these five stat types are reported and bits for any other type are ignored. The
            // array order is part of the output.
            return new[]
            {
                Build(StatsType.Score),
                Build(StatsType.CardYellow),
                Build(StatsType.CardRed),
                Build(StatsType.Corner),
                Build(StatsType.GameTime)
            };
        }

        /// <summary>
        /// Five risk types map by name; the exception message marks an unlisted value as
        /// unsupported.
        /// </summary>
        public static ActionRiskType Translate(Football.Domain.Events.Risks.ActionRiskType actionRiskType)
        {
            switch (actionRiskType)
            {
                case Football.Domain.Events.Risks.ActionRiskType.Goal:
                    return ActionRiskType.Goal;
                case Football.Domain.Events.Risks.ActionRiskType.CardRed:
                    return ActionRiskType.CardRed;
                case Football.Domain.Events.Risks.ActionRiskType.CardYellow:
                    return ActionRiskType.CardYellow;
                case Football.Domain.Events.Risks.ActionRiskType.Corner:
                    return ActionRiskType.Corner;
                case Football.Domain.Events.Risks.ActionRiskType.Penalty:
                    return ActionRiskType.Penalty;
                default:
                    throw new ArgumentOutOfRangeException(nameof(actionRiskType), actionRiskType, "Unsupported action risk type.");
            }
        }

        /// <summary>
        /// Six VAR risk types map by name, with Unknown and None kept as two separate values.
        /// </summary>
        public static VarRiskType Translate(Football.Domain.Events.Risks.VarRiskType varRiskType)
        {
            switch (varRiskType)
            {
                case Football.Domain.Events.Risks.VarRiskType.Unknown:
                    return VarRiskType.Unknown;
                case Football.Domain.Events.Risks.VarRiskType.Goal:
                    return VarRiskType.Goal;
                case Football.Domain.Events.Risks.VarRiskType.CardRed:
                    return VarRiskType.CardRed;
                case Football.Domain.Events.Risks.VarRiskType.Penalty:
                    return VarRiskType.Penalty;
                case Football.Domain.Events.Risks.VarRiskType.MistakenIdentity:
                    return VarRiskType.MistakenIdentity;
                case Football.Domain.Events.Risks.VarRiskType.None:
                    return VarRiskType.None;
                default:
                    throw new ArgumentOutOfRangeException(nameof(varRiskType), varRiskType, "Unsupported var risk type.");
            }
        }
    }
}
