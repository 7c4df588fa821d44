/*
 * Converts hub-side view models and data-contract enums sent by clients into the domain command
 * objects and values used by the basketball live-stats engine. Each public Translate overload is
 * an entry point that builds one domain object or value. Nested parts such as identifiers, enums,
 * positions and periods are handed to other Translate overloads in the same class, and the
 * compiler picks the overload from the argument's static type. The class has no fields, so calls
 * carry nothing over from one to the next and may come in any order. The enum mappings list their
 * cases explicitly and throw on any value they do not name rather than falling back to a default,
 * so a member added to a source enum fails at runtime until a case is added here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Domain.Commands;
using QuadeTra.LiveStats.Basketball.Domain.Commands.GameSetup;
using QuadeTra.LiveStats.Basketball.Domain.Commands.JumpBalls;
using QuadeTra.LiveStats.Basketball.Hubs.Extensions;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup.GeneralGameInfo;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup.GameRules;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup.OperatingMode;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Foul;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.TimeOut;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Turnover;
using QuadeTra.LiveStats.Basketball.Rulesets;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions;
using QuadeTra.LiveStats.Utils.Extensions;

namespace QuadeTra.LiveStats.Basketball.Hubs
{
    /// <summary>
    /// Every method is an overload named Translate, so adding an overload whose parameter type
    /// converts implicitly from an existing one can change which overload existing callers bind to.
    /// Check overload resolution whenever a signature is added or changed.
    /// </summary>
    public static class CommandTranslator
    {
        /// <summary>
        /// Builds a domain Player from the team-setup view model by copying most fields directly.
        /// Only the id, playing number, position, gender, date of birth and year are converted.
        /// There is no null check here, unlike the team overload below, so the view model must not
        /// be null.
        /// </summary>
        public static Player Translate(Hubs.GameSetup.TeamInfo.PlayerViewModel viewModel)
        {
            // Conversions in this initializer: a missing playing number becomes -1, for example
            // null gives Pno = -1 while 7 stays 7. A null position becomes an empty string. Gender
            // becomes the upper-cased text of its value, and null stays null. Dob is written as
            // four-digit year, two-digit month and two-digit day with invariant format info, so
            // the text does not depend on the server culture.
            return new Player
            {
                Id = Translate(viewModel.Id),
                Pno = viewModel.PlayingNumber ?? -1,
                Name = viewModel.Name,
                Surname = viewModel.Surname,
                InternationalName = viewModel.InternationalName,
                InternationalSurname = viewModel.InternationalSurname,
                Position = viewModel.Position ?? string.Empty,
                ShirtNumber = viewModel.ShirtNumber,
                IsCaptain = viewModel.IsCaptain,
                IsActive = viewModel.IsActive,
                Height = viewModel.Height,
                Classification = viewModel.Classification,
                Gender = viewModel.Gender?.ToString().ToUpper(),
                TvName = viewModel.TvName,
                Dob = viewModel.Dob?.ToString("yyyy-MM-dd", System.Globalization.DateTimeFormatInfo.InvariantInfo),
                Nickname = viewModel.Nickname,
                NationalityCodeIoc = viewModel.NationalityCodeIoc,
                NamePronunciation = viewModel.NamePronunciation,
                ScoreboardName = viewModel.ScoreboardName,
                NationalityCode = viewModel.NationalityCode,
                Nationality = viewModel.Nationality,
                Year = Translate(viewModel.Year),
                SportClass = viewModel.SportClass,
                License = viewModel.License
            };
        }

        /// <summary>
        /// Takes a nullable year, but null has no case and falls to the default branch. A player
        /// whose year is null therefore makes the whole Player translation throw
        /// NotSupportedException rather than yielding NotSpecified.
        /// </summary>
        static PlayerYear Translate(Hubs.GameSetup.TeamInfo.PlayerYear? value)
        {
            switch (value)
            {
                case Hubs.GameSetup.TeamInfo.PlayerYear.NotSpecified:
                    return PlayerYear.NotSpecified;
                case Hubs.GameSetup.TeamInfo.PlayerYear.Freshman:
                    return PlayerYear.Freshman;
                case Hubs.GameSetup.TeamInfo.PlayerYear.Sophomore:
                    return PlayerYear.Sophomore;
                case Hubs.GameSetup.TeamInfo.PlayerYear.Junior:
                    return PlayerYear.Junior;
                case Hubs.GameSetup.TeamInfo.PlayerYear.Senior:
                    return PlayerYear.Senior;
                default:
                    throw new NotSupportedException($"Unexpected player year encountered: {value}.");
            }
        }

        /// <summary>
        /// Returns null for a null view model, so callers that pass an optional team get null back
        /// instead of an exception. The team id and home/away advantage are converted through their
        /// own overloads, and all other fields are copied unchanged.
        /// </summary>
        public static TeamGeneralInfo Translate(Hubs.GameSetup.TeamInfo.GeneralTeamViewModel viewModel)
        {
            if (viewModel == null) return null;

            return new TeamGeneralInfo
                {
                    TeamId = Translate(viewModel.TeamId),
                    Name = viewModel.Name,
                    ShortName = viewModel.ShortName,
                    LongCode = viewModel.LongCode,
                    ShortCode = viewModel.ShortCode,
                    PrimaryColor = viewModel.PrimaryColor,
                    SecondaryColor = viewModel.SecondaryColor,
                    NameInternational = viewModel.NameInternational,
                    ShortNameInternational = viewModel.ShortNameInternational,
                    CodeInternational = viewModel.CodeInternational,
                    Website = viewModel.Website,
                    CompetitionWins = viewModel.CompetitionWins,
                    CompetitionLosses = viewModel.CompetitionLosses,
                    ConferenceWins = viewModel.ConferenceWins,
                    ConferenceLosses = viewModel.ConferenceLosses,
                    TeamAdvantage = Translate(viewModel.TeamAdvantage),
                    IsExhibitionGame = viewModel.IsExhibitionGame
                };
        }

        /// <summary>
        /// Unlike most mappings in this class, an unnamed value here throws
        /// ArgumentOutOfRangeException, not NotSupportedException. A handler that catches only
        /// NotSupportedException will not catch a bad team advantage.
        /// </summary>
        static TeamAdvantage Translate(Hubs.GameSetup.TeamInfo.TeamAdvantage value)
        {
            switch (value)
            {
                case Hubs.GameSetup.TeamInfo.TeamAdvantage.Unknown:
                    return TeamAdvantage.Unknown;
                case Hubs.GameSetup.TeamInfo.TeamAdvantage.Home:
                    return TeamAdvantage.Home;
                case Hubs.GameSetup.TeamInfo.TeamAdvantage.Away:
                    return TeamAdvantage.Away;
                default:
                    throw new ArgumentOutOfRangeException(nameof(value), value, null);
            }
        }

        /// <summary>
        /// Null maps to null. Otherwise both flags are passed positionally in the order backup
        /// computer, then capturing backup log. Swapping the two boolean arguments would compile
        /// and silently exchange their meanings.
        /// </summary>
        public static OperatingModeInfo? Translate(OperatingModeViewModel viewModel)
        {
            return viewModel == null
                ? null
                : new Domain.Commands.OperatingModeInfo(viewModel.IsBackupComputer, viewModel.IsCapturingBackupLog);
        }

        /// <summary>
        /// Builds a domain TeamMember (coach, assistant coach or bench) from the setup view model.
        /// </summary>
        public static TeamMember Translate(Hubs.GameSetup.TeamInfo.TeamMemberViewModel viewModel)
        {
            // The member type is required. A null type throws ArgumentException before any other
            // field is read, so no partly built member is returned.
            if (viewModel.Type == null) throw new ArgumentException("Team member type not specified.");

            // The shirt number is always passed as 0, because this method reads no shirt number
            // from the view model. The rest is copied by named argument, so reordering these
            // arguments has no effect.
            return new TeamMember(
                memberId: Translate(viewModel.Id),
                shirtNumber: 0,
                type: Translate(viewModel.Type.Value),
                name: viewModel.Name,
                surname: viewModel.Surname,
                internationalName: viewModel.InternationalName,
                internationalSurname: viewModel.InternationalSurname,
                tvName: viewModel.TvName,
                nickname: viewModel.Nickname,
                country: viewModel.Country,
                namePronunciation: viewModel.NamePronunciation,
                isActive: viewModel.IsActive,
                license: viewModel.License
                );
        }

        /// <summary>
        /// Only three member types are mapped. Any other value of the data-contract enum throws
        /// NotSupportedException.
        /// </summary>
        static TeamMemberType Translate(DataContracts.TeamMemberTypeDto value)
        {
            switch (value)
            {
                case DataContracts.TeamMemberTypeDto.Coach:
                    return TeamMemberType.Coach;
                case DataContracts.TeamMemberTypeDto.AssistantCoach:
                    return TeamMemberType.AssistantCoach;
                case DataContracts.TeamMemberTypeDto.Bench:
                    return TeamMemberType.Bench;
                default:
                    throw new NotSupportedException($"Unexpected team member type encountered: {value}.");
            }
        }

        /// <summary>
        /// Public mapping for the team's shirt set.
        /// </summary>
        public static ShirtSet Translate(Hubs.GameSetup.TeamInfo.ShirtSet? shirtSet)
        {
            // A null shirt set is treated as Unknown rather than as an error. This differs from
            // the player-year mapping, where null throws.
            if (shirtSet == null)
                return ShirtSet.Unknown;
            switch (shirtSet)
            {
                case Hubs.GameSetup.TeamInfo.ShirtSet.Unknown:
                    return ShirtSet.Unknown;
                case Hubs.GameSetup.TeamInfo.ShirtSet.Home:
                    return ShirtSet.Home;
                case Hubs.GameSetup.TeamInfo.ShirtSet.Away:
                    return ShirtSet.Away;
                default:
                    throw new NotSupportedException($"Unexpected shirt set value: {shirtSet}.");
            }
        }

        /// <summary>
        /// Builds a domain Official from the officials-setup view model. The role is required.
        /// </summary>
        public static Official Translate(Hubs.GameSetup.OfficialsInfo.OfficialViewModel viewModel)
        {
            // A missing role throws NotSupportedException, not ArgumentException as the
            // team-member overload does, so callers catching one exception type will not catch
            // both.
            if (viewModel.OfficialType == null)
            {
                throw new NotSupportedException("Official role not specified.");
            }

            // shirtNumber is fixed at 0, while the view model's own ShirtNumber is passed as
            // gOfficialShirtNumber. The two parameters carry different values, so do not merge
            // them when editing this call.
            return new Official(
                officialId: Translate(viewModel.Id),
                shirtNumber: 0,
                gOfficialShirtNumber: viewModel.ShirtNumber,
                name: viewModel.Name,
                surname: viewModel.Surname,
                internationalName: viewModel.InternationalName,
                internationalSurname: viewModel.InternationalSurname,
                tvName: viewModel.TvName,
                nickname: viewModel.Nickname,
                country: viewModel.Country,
                namePronunciation: viewModel.NamePronunciation,
                officialRole: Translate(viewModel.OfficialType.Value),
                isActive: viewModel.IsActive
                );
        }

        /// <summary>
        /// Maps the ten official roles, five referees and five officials-table positions,
        /// one-to-one by name. Any other value throws NotSupportedException.
        /// </summary>
        static OfficialType Translate(DataContracts.OfficialTypeDto value)
        {
            switch (value)
            {
                case DataContracts.OfficialTypeDto.Referee1:
                    return OfficialType.Referee1;
                case DataContracts.OfficialTypeDto.Referee2:
                    return OfficialType.Referee2;
                case DataContracts.OfficialTypeDto.Referee3:
                    return OfficialType.Referee3;
                case DataContracts.OfficialTypeDto.Referee4:
                    return OfficialType.Referee4;
                case DataContracts.OfficialTypeDto.Referee5:
                    return OfficialType.Referee5;
                case DataContracts.OfficialTypeDto.OfficialsTable1:
                    return OfficialType.OfficialsTable1;
                case DataContracts.OfficialTypeDto.OfficialsTable2:
                    return OfficialType.OfficialsTable2;
                case DataContracts.OfficialTypeDto.OfficialsTable3:
                    return OfficialType.OfficialsTable3;
                case DataContracts.OfficialTypeDto.OfficialsTable4:
                    return OfficialType.OfficialsTable4;
                case DataContracts.OfficialTypeDto.OfficialsTable5:
                    return OfficialType.OfficialsTable5;
                default:
                    throw new NotSupportedException($"Unexpected official role encountered: {value}.");
            }
        }

        /// <summary>
        /// Builds the general game description. Most fields are copied, and the id and gender go
        /// through their own overloads. The view model must not be null, because its members are
        /// read without a check.
        /// </summary>
        public static GeneralGameInfo Translate(GeneralGameInfoViewModel value)
        {
            // Number is trimmed, so " 12 " becomes "12", and a null number stays null. A null
            // spectator count becomes 0. TimeZone is not taken from the view model: it is the
            // offset of the server's local clock at the moment of the call, so a host running at
            // UTC+02:00 records +02:00 whatever the venue fields say.
            return new GeneralGameInfo
                {
                    Id = Translate(value.Id),
                    Number = value.Number?.Trim(),
                    CompetitionName = value.CompetitionName,
                    ScheduledOn = value.ScheduledOn,
                    Country = value.Country,
                    City = value.City,
                    Venue = value.Venue,
                    Court = value.Court,
                    SpectatorsCount = value.SpectatorsCount.GetValueOrDefault(),
                    VenueNameInternational = value.VenueNameInternational,
                    CompetitionNameInternational = value.CompetitionNameInternational,
                    LeagueAbbreviation = value.LeagueAbbrev,
                    IsConferenceGame = value.IsConferenceGame,
                    Gender = Translate(value.Gender),
                    IsNeutralVenue = value.IsNeutralVenue,
                    GameType = value.GameType,
                    CourtType = value.CourtType,
                    TimeZone = DateTimeOffset.Now.Offset
                };
        }

        /// <summary>
        /// Combines settings chosen by the user in the view model with behaviour flags fixed by the
        /// ruleset. Everything from the dead-ball rebound flag onward comes from the ruleset's
        /// Game, Turnover, Foul and Shot sections rather than from the view model.
        /// </summary>
        public static GameRulesInfo Translate(GameRulesViewModel viewModel, IGameRuleset ruleset)
        {
            var periods = viewModel.NumberOfPeriods;
            // Every length arrives in milliseconds and becomes a TimeSpan. For example, 600000 ms
            // becomes a 10-minute period and 24000 ms a 24-second shot clock. A value of 0 gives
            // TimeSpan.Zero.
            var periodLength = TimeSpan.FromMilliseconds(viewModel.PeriodLengthInMilliseconds);
            var periodLengthOvertime = TimeSpan.FromMilliseconds(viewModel.OverTimePeriodLengthInMilliseconds);
            var lengthPeriodBreaks = TimeSpan.FromMilliseconds(viewModel.BreakPeriodLengthInMilliseconds);
            var lengthBreakHt = TimeSpan.FromMilliseconds(viewModel.BreakHalfLengthInMilliseconds);
            var shotClockLength = TimeSpan.FromMilliseconds(viewModel.ShotClockLengthInMilliseconds);
            var foulsPerPlayerPerGame = viewModel.FoulsPerPlayerPerGame;
            var numberTeamFoulsInOneAndOne = viewModel.NumberOfTeamFoulsBeforeOneAndOne;
            var numberTeamFoulsToNextBonusFreeThrow = viewModel.FoulsPerTeamBeforeBonus;
            var numberTeamTechFoulsPerGame = viewModel.FoulsTechnical;
            // The counting style stays the same data-contract type. Passing it through this
            // overload only rejects values outside None, Fiba and Meltania, by throwing
            // NotSupportedException.
            var timeoutCountingStyle = Translate(viewModel.TimeoutCountingStyle);
            var maxTimeoutsCountPeriod1 = viewModel.MaxTimeoutsCountPeriod1;
            var maxTimeoutsCountPeriod2 = viewModel.MaxTimeoutsCountPeriod2;
            var maxTimeoutsCountPeriod3 = viewModel.MaxTimeoutsCountPeriod3;
            var maxTimeoutsCountPeriod4 = viewModel.MaxTimeoutsCountPeriod4;
            var maxTimeoutsCountHalf1 = viewModel.MaxTimeoutsCountHalf1;
            var maxTimeoutsCountHalf2 = viewModel.MaxTimeoutsCountHalf2;
            var maxTimeoutsCountOvertime = viewModel.MaxTimeoutsCountOvertime;
            // A null list stays null. LINQ Select is deferred, so each element is translated only
            // when the consumer enumerates the sequence, and an unsupported element throws at that
            // point rather than during this call.
            var availableTimeoutTypes = viewModel.AvailableTimeoutTypes?.Select(Translate);

            // The arguments are positional and several neighbouring ones share a type, such as the
            // TimeSpans, the timeout counts and the trailing booleans. Their order must match the
            // GameRulesInfo constructor exactly, because a swap compiles and silently exchanges
            // rules.
            return new GameRulesInfo(
                periods,
                periodLength,
                periodLengthOvertime,
                lengthPeriodBreaks,
                lengthBreakHt,
                shotClockLength,
                foulsPerPlayerPerGame,
                numberTeamFoulsInOneAndOne,
                numberTeamFoulsToNextBonusFreeThrow,
                numberTeamTechFoulsPerGame,
                viewModel.EfficiencyFormula,
                timeoutCountingStyle,
                maxTimeoutsCountPeriod1,
                maxTimeoutsCountPeriod2,
                maxTimeoutsCountPeriod3,
                maxTimeoutsCountPeriod4,
                maxTimeoutsCountHalf1, 
                maxTimeoutsCountHalf2, 
                maxTimeoutsCountOvertime,
                availableTimeoutTypes, ruleset.Game.IsDeadBallReboundEnabled,
                ruleset.Game.JumpBallStartsOvertimePeriods,
                ruleset.Game.RegisterOffensiveReboundForShotClockViolation,
                ruleset.Game.PossessionHandling.ToCommandPossessionHandling(),
                ruleset.Game.IsDeadBallAfterJumpBallTeamRebound,
                ruleset.Game.IsDeadBallReboundAfterShotClockViolation,
                ruleset.Turnover.IsCourtLocationSupported,
                ruleset.Foul.IsCourtLocationSupported,
                ruleset.Shot.IsCourtLocationSupported
            );
        }

        /// <summary>
        /// Converts a court position. It returns null for no position, an area-only location when
        /// either coordinate is missing, and a full location when both are present.
        /// </summary>
        public static CourtLocationInfo? Translate(ActionPositionViewModel viewModel)
        {
            if (viewModel == null)
            {
                return null;
            }

            // Both coordinates must be present to record a point. For example, X = 10 with Y =
            // null falls back to area and scoring points only, and the lone X value is dropped.
            if (!viewModel.X.HasValue || !viewModel.Y.HasValue)
            {
                return new CourtLocationInfo(Translate(viewModel.Area), Translate(viewModel.ScoringPoints));
            }

            // Area and scoring points are converted in both branches, so an unmapped value throws
            // even when coordinates are present.
            return new CourtLocationInfo(viewModel.X.Value, viewModel.Y.Value, Translate(viewModel.Area), Translate(viewModel.ScoringPoints));
        }

        /// <summary>
        /// Pairs the game clock with the wall-clock instant the caller supplies. The caller
        /// provides insertTimeUtc, and this method reads no clock.
        /// </summary>
        public static InsertTime Translate(Hubs.Match.InsertTime insertTime, DateTime insertTimeUtc)
        {
            // A null period time is passed to ClockTime as null rather than defaulted. The period
            // number and overtime flag are copied into a domain Period, so the period in the view
            // model must be set.
            return new InsertTime
                {
                    ClockTime = new ClockTime(insertTime.PeriodTimeInMilliseconds?.Milliseconds(), insertTimeUtc),
                    Period = new Period(insertTime.Period.Number, insertTime.Period.IsOvertime)
                };
        }

        /// <summary>
        /// Returns the same value it receives. Its only effect is to throw NotSupportedException
        /// for any value other than the three named styles, and the game-rules translation uses it
        /// for that check.
        /// </summary>
        static DataContracts.TimeoutCountingStyleDto Translate(DataContracts.TimeoutCountingStyleDto value)
        {
            switch (value)
            {
                case DataContracts.TimeoutCountingStyleDto.None:
                    return DataContracts.TimeoutCountingStyleDto.None;
                case DataContracts.TimeoutCountingStyleDto.Fiba:
                    return DataContracts.TimeoutCountingStyleDto.Fiba;
                case DataContracts.TimeoutCountingStyleDto.Meltania:
                    return DataContracts.TimeoutCountingStyleDto.Meltania;
                default:
                    throw new NotSupportedException($"Unexpected timeout counting style type encountered: {value}.");
            }
        }

        /// <summary>
        /// Maps a time-out kind to its action subtype, with Officials becoming TimeOutOfficial. Any
        /// other value throws.
        /// </summary>
        public static ActionSubtype Translate(TimeOutSubtype viewModelType)
        {
            switch (viewModelType)
            {
                case TimeOutSubtype.Full:
                    return ActionSubtype.TimeOutFull;
                case TimeOutSubtype.Short:
                    return ActionSubtype.TimeOutShort;
                case TimeOutSubtype.Commercial:
                    return ActionSubtype.TimeOutCommercial;
                case TimeOutSubtype.Officials:
                    return ActionSubtype.TimeOutOfficial;
                default:
                    throw new NotSupportedException($"Unexpected time out type encountered: {viewModelType}.");
            }
        }

        /// <summary>
        /// Maps all fourteen named court areas one-to-one. Any other value throws
        /// NotSupportedException, which makes the whole CourtLocationInfo translation fail.
        /// </summary>
        static CourtArea Translate(DataContracts.CourtAreaDto value)
        {
            switch (value)
            {
                case DataContracts.CourtAreaDto.Unknown:
                    return CourtArea.Unknown;
                case DataContracts.CourtAreaDto.Paint:
                    return CourtArea.Paint;
                case DataContracts.CourtAreaDto.OffensiveRestrictedArea:
                    return CourtArea.OffensiveRestrictedArea;
                case DataContracts.CourtAreaDto.Floor:
                    return CourtArea.Floor;
                case DataContracts.CourtAreaDto.OutOfBoundsLeftBaseline:
                    return CourtArea.OutOfBoundsLeftBaseline;
                case DataContracts.CourtAreaDto.OutOfBoundsLeftSideline:
                    return CourtArea.OutOfBoundsLeftSideline;
                case DataContracts.CourtAreaDto.OutOfBoundsMidLine:
                return CourtArea.OutOfBoundsMidLine;
                case DataContracts.CourtAreaDto.OutOfBoundsRightBaseline:
                    return CourtArea.OutOfBoundsRightBaseline;
                case DataContracts.CourtAreaDto.OutOfBoundsRightSideline:
                    return CourtArea.OutOfBoundsRightSideline;
                case DataContracts.CourtAreaDto.InBoundsLeftBaseline:
                    return CourtArea.InBoundsLeftBaseline;
                case DataContracts.CourtAreaDto.InBoundsLeftSideline:
                    return CourtArea.InBoundsLeftSideline;
                case DataContracts.CourtAreaDto.InBoundsMidLine:
                    return CourtArea.InBoundsMidLine;
                case DataContracts.CourtAreaDto.InBoundsRightBaseline:
                    return CourtArea.InBoundsRightBaseline;
                case DataContracts.CourtAreaDto.InBoundsRightSideline:
                    return CourtArea.InBoundsRightSideline;
                default:
                    throw new NotSupportedException($"Unexpected court area type encountered: {value}.");
            }
        }

        /// <summary>
        /// Only Unknown and Three are mapped. Any other value of the data-contract enum throws,
        /// which also makes a court-location translation fail.
        /// </summary>
        static ScoringPoints Translate(DataContracts.ScoringPointsDto value)
        {
            switch (value)
            {
                case DataContracts.ScoringPointsDto.Unknown:
                    return ScoringPoints.Unknown;
                case DataContracts.ScoringPointsDto.Three:
                    return ScoringPoints.Three;
                default:
                    throw new NotSupportedException($"Unexpected scoring points type encountered: {value}.");
            }
        }

        /// <summary>
        /// Builds the position of a new action relative to an existing one. The referenced action
        /// id is copied unchanged, and only the before/after order is converted.
        /// </summary>
        public static GameActionRelativePosition Translate(DataContracts.Events.GameActionRelativePositionDto value) =>
            new GameActionRelativePosition(value.GameActionId, Translate(value.Order));

        /// <summary>
        /// Only After and Before are accepted, and anything else throws NotSupportedException.
        /// </summary>
        static RelativeOrder Translate(DataContracts.Events.RelativeOrderDto value)
        {
            switch (value)
            {
                case DataContracts.Events.RelativeOrderDto.After:
                    return RelativeOrder.After;
                case DataContracts.Events.RelativeOrderDto.Before:
                    return RelativeOrder.Before;
                default:
                    throw new NotSupportedException($"Unexpected relative order value encountered: {value}.");
            }
        }

        /// <summary>
        /// The game gender is used by the general game info translation. Unknown, Male and Female
        /// map by name, and anything else throws.
        /// </summary>
        static Gender Translate(Hubs.GameSetup.TeamInfo.Gender value)
        {
            switch (value)
            {
                case Hubs.GameSetup.TeamInfo.Gender.Unknown:
                    return Gender.Unknown;
                case Hubs.GameSetup.TeamInfo.Gender.Male:
                    return Gender.Male;
                case Hubs.GameSetup.TeamInfo.Gender.Female:
                    return Gender.Female;
                default:
                    throw new NotSupportedException($"Unexpected scoring points type encountered: {value}.");
            }
        }

        /// <summary>
        /// Null maps to null. Otherwise the id, name and surname are copied and only the role is
        /// converted, and the arguments are positional in the order id, role, name, surname.
        /// </summary>
        public static StatisticianInfo? Translate(Hubs.GameSetup.StatisticiansInfo.StatisticianViewModel? model)
            => model == null
                ? null
                : new StatisticianInfo(model.Id, Translate(model.Role), model.Name, model.Surname);

        /// <summary>
        /// Maps the primary and backup statistician roles. Any other value throws.
        /// </summary>
        static StatisticianRole Translate(DataContracts.Events.StatisticianRoleDto value)
        {
            switch (value)
            {
                case DataContracts.Events.StatisticianRoleDto.Primary:
                    return StatisticianRole.Primary;
                case DataContracts.Events.StatisticianRoleDto.Backup:
                    return StatisticianRole.Backup;
                default:
                    throw new NotSupportedException($"Unexpected statistician role encountered: {value}.");
            }
        }

        /// <summary>
        /// Maps a location to home team, away team or neutral. Any other value throws
        /// NotSupportedException.
        /// </summary>
        public static Location Translate(DataContracts.Events.LocationDto value)
        {
            switch (value)
            {
                case DataContracts.Events.LocationDto.HomeTeam:
                    return Location.HomeTeam;
                case DataContracts.Events.LocationDto.AwayTeam:
                    return Location.AwayTeam;
                case DataContracts.Events.LocationDto.Neutral:
                    return Location.Neutral;
                default:
                    throw new NotSupportedException($"Unexpected location value encountered: {value}.");
            }
        }

        /// <summary>
        /// Note the name change: the data contract's NoTeam becomes the domain TeamId.None, and
        /// HomeTeam and AwayTeam become Home and Away.
        /// </summary>
        public static TeamId Translate(DataContracts.TeamIdDto value)
        {
            switch (value)
            {
                case DataContracts.TeamIdDto.HomeTeam:
                    return TeamId.Home;
                case DataContracts.TeamIdDto.AwayTeam:
                    return TeamId.Away;
                case DataContracts.TeamIdDto.NoTeam:
                    return TeamId.None;
                default:
                    throw new NotSupportedException($"Unexpected team ID value encountered: {value}.");
            }
        }

        /// <summary>
        /// Maps the person-role kinds player, team member and official to their domain equivalents.
        /// Any other value throws NotSupportedException.
        /// </summary>
        public static PersonRole Translate(Hubs.Match.ActionLogging.PersonRole value)
        {
            switch (value)
            {
                case Hubs.Match.ActionLogging.PersonRole.Player:
                    return PersonRole.Player;
                case Hubs.Match.ActionLogging.PersonRole.TeamMember:
                    return PersonRole.TeamMember;
                case Hubs.Match.ActionLogging.PersonRole.Official:
                    return PersonRole.Official;
                default:
                    throw new NotSupportedException($"Unexpected team ID value encountered: {value}.");
            }
        }

        /// <summary>
        /// Nullable wrapper: null stays null, and any other value goes through the non-nullable
        /// overload above, so it throws on the same values.
        /// </summary>
        public static PersonRole? Translate(Hubs.Match.ActionLogging.PersonRole? value)
            => value.HasValue ? Translate(value.Value) : (PersonRole?)null;

        /// <summary>
        /// Maps the number of awarded free throws, including the one-and-one case. An unnamed value
        /// throws ArgumentOutOfRangeException, like the team advantage mapping.
        /// </summary>
        public static Domain.Commands.Fouls.AwardedFreeThrows Translate(AwardedFreeThrows awardedFreeThrows)
        {
            switch (awardedFreeThrows)
            {
                case AwardedFreeThrows.None:
                    return Domain.Commands.Fouls.AwardedFreeThrows.None;
                case AwardedFreeThrows.One:
                    return Domain.Commands.Fouls.AwardedFreeThrows.One;
                case AwardedFreeThrows.Two:
                    return Domain.Commands.Fouls.AwardedFreeThrows.Two;
                case AwardedFreeThrows.Three:
                    return Domain.Commands.Fouls.AwardedFreeThrows.Three;
                case AwardedFreeThrows.OneAndOne:
                    return Domain.Commands.Fouls.AwardedFreeThrows.OneAndOne;
                default:
                    throw new ArgumentOutOfRangeException(nameof(awardedFreeThrows), awardedFreeThrows, null);
            }
        }

        /// <summary>
        /// Nullable wrapper: null stays null, and any other value goes through the non-nullable
        /// overload.
        /// </summary>
        public static Domain.Commands.Fouls.AwardedFreeThrows? Translate(AwardedFreeThrows? awardedFreeThrows)
        {
            return awardedFreeThrows == null ? (Domain.Commands.Fouls.AwardedFreeThrows?)null : Translate(awardedFreeThrows.Value);
        }

        /// <summary>
        /// The cases return from inside the switch, so only a value none of them names reaches the
        /// throw after it. This behaves the same as a default branch.
        /// </summary>
        public static MatchStartDelayReason Translate(DataContracts.MatchStartDelayReasonDto value)
        {
            switch (value)
            {
                case DataContracts.MatchStartDelayReasonDto.None:
                    return MatchStartDelayReason.None;
                case DataContracts.MatchStartDelayReasonDto.Ceremony:
                    return MatchStartDelayReason.Ceremony;
                case DataContracts.MatchStartDelayReasonDto.TvBroadcast:
                    return MatchStartDelayReason.TvBroadcast;
                case DataContracts.MatchStartDelayReasonDto.TeamLate:
                    return MatchStartDelayReason.TeamLate;
                case DataContracts.MatchStartDelayReasonDto.OfficialsLate:
                    return MatchStartDelayReason.OfficialsLate;
                case DataContracts.MatchStartDelayReasonDto.Injury:
                    return MatchStartDelayReason.Injury;
                case DataContracts.MatchStartDelayReasonDto.CourtNotAvailable:
                    return MatchStartDelayReason.CourtNotAvailable;
                case DataContracts.MatchStartDelayReasonDto.CrowdIssues:
                    return MatchStartDelayReason.CrowdIssues;
                case DataContracts.MatchStartDelayReasonDto.Other:
                    return MatchStartDelayReason.Other;
             }

            throw new NotSupportedException($"Unexpected match start delay reason encountered: {value}.");
        }

        /// <summary>
        /// Same structure as the delay-reason mapping. The seven named interruption reasons return,
        /// and anything else reaches the throw after the switch.
        /// </summary>
        public static MatchInterruptionReason Translate(DataContracts.MatchInterruptionReasonDto value)
        {
            switch (value)
            {
                case DataContracts.MatchInterruptionReasonDto.None:
                    return MatchInterruptionReason.None;
                case DataContracts.MatchInterruptionReasonDto.Injury:
                    return MatchInterruptionReason.Injury;
                case DataContracts.MatchInterruptionReasonDto.EquipmentFailure:
                    return MatchInterruptionReason.EquipmentFailure;
                case DataContracts.MatchInterruptionReasonDto.PowerFailure:
                    return MatchInterruptionReason.PowerFailure;
                case DataContracts.MatchInterruptionReasonDto.CourtCondition:
                    return MatchInterruptionReason.CourtCondition;
                case DataContracts.MatchInterruptionReasonDto.CrowdDisturbance:
                    return MatchInterruptionReason.CrowdDisturbance;
                case DataContracts.MatchInterruptionReasonDto.Other:
                    return MatchInterruptionReason.Other;
            }

            throw new NotSupportedException($"Unexpected match interruption reason encountered: {value}.");
        }

        /// <summary>
        /// Names line up except one: ContestedRebound from the view model becomes the domain's
        /// DeadBallRebound value. Keep that in mind when searching for either name.
        /// </summary>
        public static JumpBallSituationReason Translate(Hubs.Match.ActionLogging.ActionViewModels.JumpBall.JumpBallSituationReason value)
        {
            switch (value)
            {
                case Hubs.Match.ActionLogging.ActionViewModels.JumpBall.JumpBallSituationReason.HeldBall:
                    return JumpBallSituationReason.HeldBall;
                case Hubs.Match.ActionLogging.ActionViewModels.JumpBall.JumpBallSituationReason.LodgedBall:
                    return JumpBallSituationReason.LodgedBall;
                case Hubs.Match.ActionLogging.ActionViewModels.JumpBall.JumpBallSituationReason.ContestedRebound:
                    return JumpBallSituationReason.DeadBallRebound;
                case Hubs.Match.ActionLogging.ActionViewModels.JumpBall.JumpBallSituationReason.OutOfBoundsRebound:
                    return JumpBallSituationReason.OutOfBoundsRebound;
                case Hubs.Match.ActionLogging.ActionViewModels.JumpBall.JumpBallSituationReason.OutOfBoundsLooseBall:
                    return JumpBallSituationReason.OutOfBoundsLooseBall;
                case Hubs.Match.ActionLogging.ActionViewModels.JumpBall.JumpBallSituationReason.BlockTieUp:
                    return JumpBallSituationReason.BlockTieUp;
                default:
                    throw new NotSupportedException($"Unexpected Jump Ball Situation reason encountered: {value}.");
            }
        }

        /// <summary>
        /// Maps a foul kind to the shared action-subtype enum used for all action kinds. None
        /// becomes NoSubtype, and Offensive returns TurnoverOffensive. Any value not listed reaches
        /// the throw after the switch, so each new foul kind needs its own case here.
        /// </summary>
        public static ActionSubtype Translate(FoulSubtype value)
        {
            switch (value)
            {
                case FoulSubtype.None:
                    return ActionSubtype.NoSubtype;
                case FoulSubtype.Offensive:
                    return ActionSubtype.TurnoverOffensive;
                case FoulSubtype.Shooting:
                    return ActionSubtype.FoulShooting;
                case FoulSubtype.NonShooting:
                    return ActionSubtype.FoulNonshooting;
                case FoulSubtype.Technical:
                    return ActionSubtype.FoulTechnical;
                case FoulSubtype.TechnicalLifting:
                    return ActionSubtype.FoulTechnicalLifting;
                case FoulSubtype.Unsportsmanlike:
                    return ActionSubtype.FoulUnsportsmanlike;
                case FoulSubtype.UnsportsmanlikeShooting:
                    return ActionSubtype.FoulUnsportsmanlikeShooting;
                case FoulSubtype.Disqualifying:
                    return ActionSubtype.FoulDisqualifying;
                case FoulSubtype.DisqualifyingShooting:
                    return ActionSubtype.FoulDisqualifyingShooting;
                case FoulSubtype.BenchTechnical:
                    return ActionSubtype.FoulBenchTechnical;
                case FoulSubtype.CoachTechnical:
                    return ActionSubtype.FoulCoachTechnical;
                case FoulSubtype.CoachDisqualifying:
                    return ActionSubtype.FoulCoachDisqualifying;
                case FoulSubtype.ClassATechnical:
                    return ActionSubtype.FoulClassATechnical;
                case FoulSubtype.ClassACoachTechnical:
                    return ActionSubtype.FoulClassACoachTechnical;
                case FoulSubtype.ClassABenchTechnical:
                    return ActionSubtype.FoulClassABenchTechnical;
                case FoulSubtype.ClassBTechnical:
                    return ActionSubtype.FoulClassBTechnical;
                case FoulSubtype.ClassBCoachTechnical:
                    return ActionSubtype.FoulClassBCoachTechnical;
                case FoulSubtype.ClassBBenchTechnical:
                    return ActionSubtype.FoulClassBBenchTechnical;
                case FoulSubtype.AdministrativeTechnical:
                    return ActionSubtype.FoulAdministrativeTechnical;
                case FoulSubtype.DoubleTechnical:
                    return ActionSubtype.FoulDoubleTechnical;
                case FoulSubtype.DoubleCoachTechnical:
                    return ActionSubtype.FoulDoubleCoachTechnical;
                case FoulSubtype.DoubleBenchTechnical:
                    return ActionSubtype.FoulDoubleBenchTechnical;
                case FoulSubtype.Flagrant2Technical:
                    return ActionSubtype.FoulFlagrant2Technical;
                case FoulSubtype.ContactDeadBallTechnical:
                    return ActionSubtype.FoulContactDeadBallTechnical;
                case FoulSubtype.IndirectCoachTechnical:
                    return ActionSubtype.FoulIndirectCoachTechnical;
                case FoulSubtype.DirectCoachTechnical:
                    return ActionSubtype.FoulDirectCoachTechnical;
                case FoulSubtype.PlayerTechnical:
                    return ActionSubtype.FoulPlayerTechnical;
                case FoulSubtype.Personal:
                    return ActionSubtype.FoulPersonal;
                case FoulSubtype.LooseBall:
                    return ActionSubtype.FoulLooseBall;
                case FoulSubtype.Double:
                    return ActionSubtype.FoulDouble;
                case FoulSubtype.Flagrant1:
                    return ActionSubtype.FoulFlagrant1;
                case FoulSubtype.Flagrant2:
                    return ActionSubtype.FoulFlagrant2;
                case FoulSubtype.Intentional:
                    return ActionSubtype.FoulIntentional;
                case FoulSubtype.ThrowIn:
                    return ActionSubtype.FoulThrowIn;
                case FoulSubtype.DelayHuddlesBenchTechnical:
                    return ActionSubtype.FoulDelayHuddlesBenchTechnical;  
                case FoulSubtype.DelayCourtNotReadyBenchTechnical:
                    return ActionSubtype.FoulDelayCourtNotReadyBenchTechnical; 
                case FoulSubtype.DelayBoundaryPlaneBenchTechnical:
                    return ActionSubtype.FoulDelayBoundaryPlaneBenchTechnical; 
                case FoulSubtype.DelayInterferingWithBallBenchTechnical:
                    return ActionSubtype.FoulDelayInterferingWithBallBenchTechnical; 
                case FoulSubtype.FakingBeingFouledBenchTechnical:
                    return ActionSubtype.FoulFakingBeingFouledBenchTechnical; 
                case FoulSubtype.Fighting:
                    return ActionSubtype.FoulFighting; 
                case FoulSubtype.FightingLeavingBenchArea:
                    return ActionSubtype.FoulFightingLeavingBenchArea; 
                case FoulSubtype.FightingActiveInvolvement:
                    return ActionSubtype.FoulFightingActiveInvolvement; 
                case FoulSubtype.ExcessiveTimeoutTechnical:
                    return ActionSubtype.FoulExcessiveTimeoutTechnical; 
                case FoulSubtype.TooManyPlayersParticipatingTechnical:
                    return ActionSubtype.FoulTooManyPlayersParticipatingTechnical; 
            }

            throw new NotSupportedException($"Unexpected foul type encountered: {value}.");
        }

        /// <summary>
        /// Maps a turnover kind to the shared action-subtype enum. Several source names differ from
        /// their targets, for example ShotClock becomes TurnoverShotClockViolation, Sec3 becomes
        /// Turnover3Secs, Dribbling becomes TurnoverDribble and OutofBounds becomes
        /// TurnoverOutOfBounds. ShotClock and Sec24 yield distinct subtypes.
        /// </summary>
        public static ActionSubtype Translate(TurnoverSubtype value)
        {
            switch (value)
            {
                case TurnoverSubtype.None:
                    return ActionSubtype.NoSubtype;
                case TurnoverSubtype.OffensiveGoalTending:
                    return ActionSubtype.TurnoverOffensiveGoaltending;
                case TurnoverSubtype.BallHandling:
                    return ActionSubtype.TurnoverBallHandling;
                case TurnoverSubtype.BadPass:
                    return ActionSubtype.TurnoverBadPass;
                case TurnoverSubtype.OverAndBack:
                    return ActionSubtype.TurnoverOverAndBack;
                case TurnoverSubtype.BackCourt:
                    return ActionSubtype.TurnoverBackCourt;
                case TurnoverSubtype.DoubleDribble:
                    return ActionSubtype.TurnoverDoubleDribble;
                case TurnoverSubtype.OutofBounds:
                    return ActionSubtype.TurnoverOutOfBounds;
                case TurnoverSubtype.Travel:
                    return ActionSubtype.TurnoverTravel;
                case TurnoverSubtype.ShotClock:
                    return ActionSubtype.TurnoverShotClockViolation;
                case TurnoverSubtype.Offensive:
                    return ActionSubtype.TurnoverOffensive;
                case TurnoverSubtype.Sec3:
                    return ActionSubtype.Turnover3Secs;
                case TurnoverSubtype.Sec5:
                    return ActionSubtype.Turnover5Secs;
                case TurnoverSubtype.Sec8:
                    return ActionSubtype.Turnover8Secs;
                case TurnoverSubtype.Sec24:
                    return ActionSubtype.Turnover24Secs;
                case TurnoverSubtype.Other:
                    return ActionSubtype.TurnoverOther;
                case TurnoverSubtype.LostBall:
                    return ActionSubtype.TurnoverLostBall;
                case TurnoverSubtype.PlayerOutOfBounds:
                    return ActionSubtype.TurnoverPlayerOutOfBounds;
                case TurnoverSubtype.Dribbling:
                    return ActionSubtype.TurnoverDribble;
                case TurnoverSubtype.JumpBall:
                    return ActionSubtype.TurnoverJumpBall;
                case TurnoverSubtype.Sec10BackCourt:
                    return ActionSubtype.TurnoverSec10BackCourt;
                case TurnoverSubtype.LaneViolation:
                    return ActionSubtype.TurnoverLaneViolation;
            }

            throw new NotSupportedException($"Unexpected turnover type encountered: {value}.");
        }

        /// <summary>
        /// Maps a field-goal kind to a domain ShotType. None becomes NoSubtype, and every other
        /// case keeps its name. Unlisted values reach the throw after the switch.
        /// </summary>
        public static ShotType Translate(Hubs.Match.ActionLogging.ActionViewModels.Shots.FieldGoalSubtype value)
        {
            switch (value)
            {
                case Hubs.Match.ActionLogging.ActionViewModels.Shots.FieldGoalSubtype.None:
                    return ShotType.NoSubtype;
                case Hubs.Match.ActionLogging.ActionViewModels.Shots.FieldGoalSubtype.Dunk:
                    return ShotType.Dunk;
                case Hubs.Match.ActionLogging.ActionViewModels.Shots.FieldGoalSubtype.Layup:
                    return ShotType.Layup;
                case Hubs.Match.ActionLogging.ActionViewModels.Shots.FieldGoalSubtype.ReverseLayup:
                    return ShotType.ReverseLayup;
                case Hubs.Match.ActionLogging.ActionViewModels.Shots.FieldGoalSubtype.EuroStep:
                    return ShotType.EuroStep;
                case Hubs.Match.ActionLogging.ActionViewModels.Shots.FieldGoalSubtype.AlleyOopDunk:
                    return ShotType.AlleyOopDunk;
                case Hubs.Match.ActionLogging.ActionViewModels.Shots.FieldGoalSubtype.JumpShot:
                    return ShotType.JumpShot;
                case Hubs.Match.ActionLogging.ActionViewModels.Shots.FieldGoalSubtype.AlleyOop:
                    return ShotType.AlleyOop;
                case Hubs.Match.ActionLogging.ActionViewModels.Shots.FieldGoalSubtype.TipInDunk:
                    return ShotType.TipInDunk;
                case Hubs.Match.ActionLogging.ActionViewModels.Shots.FieldGoalSubtype.TipInLayup:
                    return ShotType.TipInLayup;
                case Hubs.Match.ActionLogging.ActionViewModels.Shots.FieldGoalSubtype.FloatingJumpShot:
                    return ShotType.FloatingJumpShot;
                case Hubs.Match.ActionLogging.ActionViewModels.Shots.FieldGoalSubtype.FadeAwayJumpShot:
                    return ShotType.FadeAwayJumpShot;
                case Hubs.Match.ActionLogging.ActionViewModels.Shots.FieldGoalSubtype.TurnaroundJumpShot:
                    return ShotType.TurnaroundJumpShot;
                case Hubs.Match.ActionLogging.ActionViewModels.Shots.FieldGoalSubtype.StepBackJumpShot:
                    return ShotType.StepBackJumpShot;
                case Hubs.Match.ActionLogging.ActionViewModels.Shots.FieldGoalSubtype.PullUpJumpShot:
                    return ShotType.PullUpJumpShot;
                case Hubs.Match.ActionLogging.ActionViewModels.Shots.FieldGoalSubtype.HookShot:
                    return ShotType.HookShot;
                case Hubs.Match.ActionLogging.ActionViewModels.Shots.FieldGoalSubtype.DrivingLayup:
                    return ShotType.DrivingLayup;
                case Hubs.Match.ActionLogging.ActionViewModels.Shots.FieldGoalSubtype.WrongBasket:
                    return ShotType.WrongBasket;
            }

            throw new NotSupportedException($"Unexpected field goal type encountered: {value}.");
        }

        /// <summary>
        /// Copies the four identifiers into a domain Id without checks or conversion. Most entity
        /// translations in this class call this overload, so a null id view model makes them fail.
        /// </summary>
        public static Domain.Commands.Id Translate(Hubs.GameSetup.IdViewModel id)
            => new Domain.Commands.Id
                {
                    LiveStatsId = id.LiveStatsId,
                    QuadeTraId = id.QuadeTraId,
                    StatsEngineId = id.StatsEngineId,
                    StatsEngineExternalId = id.StatsEngineExternalId
                };
    }
}
