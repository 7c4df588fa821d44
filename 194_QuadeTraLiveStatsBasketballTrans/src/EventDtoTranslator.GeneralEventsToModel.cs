/*
 * Converts basketball event DTOs and their nested info DTOs into domain objects through a family
 * of private static ToModel overloads, chosen by the compiler from the argument's static type.
 * Info mappers turn a null DTO into null and replace some missing nullable numbers and flags with
 * their type defaults. Event mappers perform the same null check, build the domain event from
 * FixtureId and UtcEventTime plus event-specific fields, copy SequenceNo, and then pass both
 * objects to SetEventMetadata. Enum mappers switch member by member and throw
 * NotSupportedException for any value without a case, so one unmapped value aborts translation of
 * the whole enclosing object.
 */
using System;
using System.Linq;

using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Core.Translators;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Domain.Events;
using Event = QuadeTra.LiveStats.Domain.Events.Event;

using DomainLocation = QuadeTra.LiveStats.Basketball.Domain.Events.Location;
using DomainPlayerYear = QuadeTra.LiveStats.Basketball.Domain.Events.PlayerYear;
using DomainRelativeOrder = QuadeTra.LiveStats.Basketball.Domain.Events.RelativeOrder;
using DomainShirtSet = QuadeTra.LiveStats.Basketball.Domain.Events.ShirtSet;
using DomainStatisticianRole = QuadeTra.LiveStats.Basketball.Domain.Events.StatisticianRole;
using DomainTeamAdvantage = QuadeTra.LiveStats.Basketball.Domain.Events.TeamAdvantage;
using DomainCourtLocationInfo = QuadeTra.LiveStats.Basketball.Domain.Events.CourtLocationInfo;
using DomainGameActionRelativePosition = QuadeTra.LiveStats.Basketball.Domain.Events.GameActionRelativePosition;
using DomainGameActionTimeInfo = QuadeTra.LiveStats.Basketball.Domain.Events.GameActionTimeInfo;
using DomainGameRulesInfo = QuadeTra.LiveStats.Basketball.Domain.Events.GameRulesInfo;
using DomainGeneralGameInfo = QuadeTra.LiveStats.Basketball.Domain.Events.GeneralGameInfo;
using DomainOfficialInfo = QuadeTra.LiveStats.Basketball.Domain.Events.OfficialInfo;
using DomainOperatingModeInfo = QuadeTra.LiveStats.Basketball.Domain.Events.OperatingModeInfo;
using DomainPlayerInfo = QuadeTra.LiveStats.Basketball.Domain.Events.PlayerInfo;
using DomainStatisticianInfo = QuadeTra.LiveStats.Basketball.Domain.Events.StatisticianInfo;
using DomainTeamGeneralInfo = QuadeTra.LiveStats.Basketball.Domain.Events.TeamGeneralInfo;
using DomainTeamMemberInfo = QuadeTra.LiveStats.Basketball.Domain.Events.TeamMemberInfo;
using DomainBallPossessionChangedEvent = QuadeTra.LiveStats.Basketball.Domain.Events.BallPossessionChangedEvent;
using DomainCommentsUpdatedEvent = QuadeTra.LiveStats.Basketball.Domain.Events.CommentsUpdatedEvent;
using DomainFixtureClearedEvent = QuadeTra.LiveStats.Basketball.Domain.Events.FixtureClearedEvent;
using DomainGameActionFieldLocationModifiedEvent = QuadeTra.LiveStats.Basketball.Domain.Events.GameActionFieldLocationModifiedEvent;
using DomainGameActionRemovedEvent = QuadeTra.LiveStats.Basketball.Domain.Events.GameActionRemovedEvent;
using DomainGameActionTimeModifiedEvent = QuadeTra.LiveStats.Basketball.Domain.Events.GameActionTimeModifiedEvent;
using DomainGameActionsMovedEvent = QuadeTra.LiveStats.Basketball.Domain.Events.GameActionsMovedEvent;
using DomainGameRulesUpdatedEvent = QuadeTra.LiveStats.Basketball.Domain.Events.GameRulesUpdatedEvent;
using DomainGeneralGameDetailsUpdatedEvent = QuadeTra.LiveStats.Basketball.Domain.Events.GeneralGameDetailsUpdatedEvent;
using DomainLicenseOptionsSetEvent = QuadeTra.LiveStats.Basketball.Domain.Events.LicenseOptionsSetEvent;
using DomainOfficialsUpdatedEvent = QuadeTra.LiveStats.Basketball.Domain.Events.OfficialsUpdatedEvent;
using DomainOperatingModeUpdatedEvent = QuadeTra.LiveStats.Basketball.Domain.Events.OperatingModeUpdatedEvent;
using DomainPlayersOnCourtChangedEvent = QuadeTra.LiveStats.Basketball.Domain.Events.PlayersOnCourtChangedEvent;
using DomainPossessionArrowChangedEvent = QuadeTra.LiveStats.Basketball.Domain.Events.PossessionArrowChangedEvent;

namespace QuadeTra.LiveStats.Basketball.Translators
{
	public partial class EventDtoTranslator : TwoWayTranslatorBase<Event, EventDto>
	{
        /// <summary>
        /// Null in, null out. A missing X or Y becomes zero through GetValueOrDefault and is then
        /// narrowed to int, so a DTO with X null and Y 40 yields (0, 40), which cannot be told
        /// apart from a real zero coordinate. Area and Points go through their own ToModel
        /// overloads.
        /// </summary>
        private static DomainCourtLocationInfo ToModel(CourtLocationInfoDto dto)
        {
            return (dto is null) ? null : new DomainCourtLocationInfo((int)dto.X.GetValueOrDefault(), (int)dto.Y.GetValueOrDefault(), ToModel(dto.Area), ToModel(dto.Points));
        }

        /// <summary>
        /// Unlike the other info mappers, this one has no null guard: dto.GameActionId is read
        /// directly, so the caller must pass a non-null DTO. Order goes through the RelativeOrder
        /// switch below, which throws for anything but Before or After.
        /// </summary>
        private static DomainGameActionRelativePosition ToModel(GameActionRelativePositionDto dto)
        {
            return new DomainGameActionRelativePosition(dto.GameActionId, ToModel(dto.Order));
        }

        /// <summary>
        /// A missing GameTime becomes the default of its type rather than null, while ActualTimeUtc
        /// is passed through unchanged. Only the game clock therefore loses the difference between
        /// unset and zero. Period is converted by its own overload.
        /// </summary>
        private static DomainGameActionTimeInfo ToModel(GameActionTimeInfoDto dto)
        {
            return (dto is null) ? null : new DomainGameActionTimeInfo(ToModel(dto.Period), dto.GameTime.GetValueOrDefault(), dto.ActualTimeUtc);
        }

        /// <summary>
        /// Scalars are passed positionally, so adding a rule means keeping the DTO reads in step
        /// with the domain constructor's parameter order. AvailableTimeoutTypes is projected with a
        /// lazy Select, not copied, and a null list stays null. Each element is mapped only when
        /// the sequence is enumerated, so an unsupported timeout type throws wherever that first
        /// happens, which may be outside this method.
        /// </summary>
        private static DomainGameRulesInfo ToModel(GameRulesInfoDto dto)
        {
            return (dto is null) ? null : new DomainGameRulesInfo(dto.NumberOfPeriods, dto.PeriodLength, dto.OverTimePeriodLength, dto.BreakPeriodLength, dto.BreakHalfLength, dto.ShotClockLength, dto.NumberOfAllowedPersonalFouls, dto.NumberOfTeamFoulsBeforeOneAndOne, dto.NumberOfTeamFoulsBeforeBonus, dto.NumberOfAllowedTechnicalFouls, dto.EfficiencyFormula, ToModel(dto.TimeoutCountingStyle), dto.MaxTimeoutsCountPeriod1, dto.MaxTimeoutsCountPeriod2, dto.MaxTimeoutsCountPeriod3, dto.MaxTimeoutsCountPeriod4, dto.MaxTimeoutsCountHalf1, dto.MaxTimeoutsCountHalf2, dto.MaxTimeoutsCountOvertime, dto.AvailableTimeoutTypes?.Select(ToModel), dto.IsDeadBallRegistrationEnabled, dto.JumpBallStartsOvertimePeriods, dto.RegisterReboundForShotClockViolation);
        }

        /// <summary>
        /// IsConferenceGame is the only value defaulted here: a null flag becomes false, whereas
        /// IsNeutralVenue is passed in whatever form the DTO holds it. Gender is converted by its
        /// own mapper.
        /// </summary>
        private static DomainGeneralGameInfo ToModel(GeneralGameInfoDto dto)
        {
            return (dto is null) ? null : new DomainGeneralGameInfo(dto.Number, dto.CompetitionName, dto.ScheduledOn, dto.Country, dto.City, dto.Venue, dto.Court, dto.SpectatorsCount, dto.VenueNameInternational, dto.CompetitionNameInternational, dto.ExternalId, dto.LeagueAbbreviation, dto.MatchId, dto.IsConferenceGame.GetValueOrDefault(), ToModel(dto.Gender), dto.IsNeutralVenue);
        }

        /// <summary>
        /// This is a straight field copy, with OfficialType as the only converted member. The
        /// officials event below calls it once per element, so a null entry in that list becomes a
        /// null entry in the result.
        /// </summary>
        private static DomainOfficialInfo ToModel(OfficialInfoDto dto)
        {
            return (dto is null) ? null : new DomainOfficialInfo(dto.Id, dto.Name, dto.Surname, dto.InternationalName, dto.InternationalSurname, dto.ExternalId, dto.DwhExternalId, ToModel(dto.OfficialType), dto.ShirtNumber, dto.TvName, dto.Nickname, dto.NationalityCodeIoc, dto.NamePronunciation, dto.IsDeleted);
        }

        /// <summary>
        /// The two flags are copied as they stand, and a null DTO gives null.
        /// </summary>
        private static DomainOperatingModeInfo ToModel(OperatingModeInfoDto dto)
        {
            return (dto is null) ? null : new DomainOperatingModeInfo(dto.IsBackupComputer, dto.IsCapturingBackupLog);
        }

        /// <summary>
        /// Year goes through the PlayerYear switch, so a year value outside its five listed members
        /// makes the whole player conversion throw NotSupportedException. All other fields,
        /// including Position and Gender, are copied without conversion.
        /// </summary>
        private static DomainPlayerInfo ToModel(PlayerInfoDto dto)
        {
            return (dto is null) ? null : new DomainPlayerInfo(dto.PlayerId, dto.Name, dto.Surname, dto.InternationalName, dto.InternationalSurname, dto.ExternalId, dto.DwhExternalId, dto.Position, dto.ShirtNumber, dto.IsCaptain, dto.IsActive, dto.Height, dto.Classification, dto.Gender, dto.TvName, dto.Dob, ToModel(dto.Year), dto.Nickname, dto.NationalityCode, dto.NationalityCodeIoc, dto.Nationality, dto.NamePronunciation, dto.ScoreboardName);
        }

        /// <summary>
        /// Role is converted by the StatisticianRole switch, which accepts only Opertator and
        /// Caller.
        /// </summary>
        private static DomainStatisticianInfo ToModel(StatisticianInfoDto dto)
        {
            return (dto is null) ? null : new DomainStatisticianInfo(dto.Id, ToModel(dto.Role), dto.Name, dto.Surname);
        }

        /// <summary>
        /// TeamAdvantage goes through the switch that accepts Unknown, Home and Away. The win and
        /// loss counts and IsExhibitionGame are copied as they stand.
        /// </summary>
        private static DomainTeamGeneralInfo ToModel(TeamGeneralInfoDto dto)
        {
            return (dto is null) ? null : new DomainTeamGeneralInfo(dto.Name, dto.ShortName, dto.LongCode, dto.ShortCode, dto.DwhTeamId, dto.PrimaryColor, dto.SecondaryColor, dto.NameInternational, dto.ShortNameInternational, dto.CodeInternational, dto.Website, dto.CompetitionWins, dto.CompetitionLosses, dto.ConferenceWins, dto.ConferenceLosses, ToModel(dto.TeamAdvantage), dto.IsExhibitionGame);
        }

        /// <summary>
        /// Type is the only converted member; every other field is copied in constructor order.
        /// </summary>
        private static DomainTeamMemberInfo ToModel(TeamMemberInfoDto dto)
        {
            return (dto is null) ? null : new DomainTeamMemberInfo(dto.Id, ToModel(dto.Type), dto.Name, dto.Surname, dto.InternationalName, dto.InternationalSurname, dto.ExternalId, dto.DwhExternalId, dto.Country, dto.TvName, dto.Nickname, dto.NamePronunciation, dto.IsDeleted);
        }

        /// <summary>
        /// This sets the pattern shared by every event mapper below: guard against null, construct
        /// the event from FixtureId and UtcEventTime plus its own data, assign SequenceNo in the
        /// object initializer (which runs after the constructor), then call SetEventMetadata. Here
        /// GameTime falls back to its type default when missing, and BallPossession is converted by
        /// its own overload.
        /// </summary>
        private static DomainBallPossessionChangedEvent ToModel(BallPossessionChangedEventDto dto)
        {
            if (dto is null)
            {
                return null;
            }

            var domainEvent = new DomainBallPossessionChangedEvent(dto.FixtureId, dto.UtcEventTime, dto.TimeActualUtc, dto.GameTime.GetValueOrDefault(), ToModel(dto.BallPossession))
            {
                SequenceNo = dto.SequenceNo
            };
            // SetEventMetadata is called last, after SequenceNo is already assigned. Every event
            // mapper in this file keeps that order.
            SetEventMetadata(dto, domainEvent);
            return domainEvent;
        }

        private static DomainCommentsUpdatedEvent ToModel(CommentsUpdatedEventDto dto)
        {
            if (dto is null)
            {
                return null;
            }

            // Comments is copied into a new array, so later changes to the DTO's collection do not
            // reach the event. A null collection stays null.
            var domainEvent = new DomainCommentsUpdatedEvent(dto.FixtureId, dto.UtcEventTime, dto.Comments?.ToArray())
            {
                SequenceNo = dto.SequenceNo
            };
            SetEventMetadata(dto, domainEvent);
            return domainEvent;
        }

        private static DomainFixtureClearedEvent ToModel(FixtureClearedEventDto dto)
        {
            if (dto is null)
            {
                return null;
            }

            // This event carries only the fixture, the time and the sequence number, so there is
            // no payload to convert.
            var domainEvent = new DomainFixtureClearedEvent(dto.FixtureId, dto.UtcEventTime)
            {
                SequenceNo = dto.SequenceNo
            };
            SetEventMetadata(dto, domainEvent);
            return domainEvent;
        }

        private static DomainGameActionFieldLocationModifiedEvent ToModel(GameActionFieldLocationModifiedEventDto dto)
        {
            if (dto is null)
            {
                return null;
            }

            var domainEvent = new DomainGameActionFieldLocationModifiedEvent(dto.FixtureId, dto.UtcEventTime, dto.GameActionId, ToModel(dto.Location))
            {
                SequenceNo = dto.SequenceNo
            };
            SetEventMetadata(dto, domainEvent);
            return domainEvent;
        }

        private static DomainGameActionRemovedEvent ToModel(GameActionRemovedEventDto dto)
        {
            if (dto is null)
            {
                return null;
            }

            // The removed action is identified by GameActionId alone; nothing is converted.
            var domainEvent = new DomainGameActionRemovedEvent(dto.FixtureId, dto.UtcEventTime, dto.GameActionId)
            {
                SequenceNo = dto.SequenceNo
            };
            SetEventMetadata(dto, domainEvent);
            return domainEvent;
        }

        private static DomainGameActionTimeModifiedEvent ToModel(GameActionTimeModifiedEventDto dto)
        {
            if (dto is null)
            {
                return null;
            }

            // GameClockTime is passed as it stands, without the GetValueOrDefault applied to
            // GameTime elsewhere in this file.
            var domainEvent = new DomainGameActionTimeModifiedEvent(dto.FixtureId, dto.UtcEventTime, dto.GameActionId, dto.GameClockTime)
            {
                SequenceNo = dto.SequenceNo
            };
            SetEventMetadata(dto, domainEvent);
            return domainEvent;
        }

        private static DomainGameActionsMovedEvent ToModel(GameActionsMovedEventDto dto)
        {
            if (dto is null)
            {
                return null;
            }

            // GameEventIds is copied eagerly into an array, and a null id list stays null.
            // TargetEventIdToInsertAfter and MovedByUser pass through unchanged.
            var domainEvent = new DomainGameActionsMovedEvent(dto.FixtureId, dto.UtcEventTime, dto.TargetEventIdToInsertAfter, dto.GameEventIds?.ToArray(), dto.MovedByUser)
            {
                SequenceNo = dto.SequenceNo
            };
            SetEventMetadata(dto, domainEvent);
            return domainEvent;
        }

        private static DomainGameRulesUpdatedEvent ToModel(GameRulesUpdatedEventDto dto)
        {
            if (dto is null)
            {
                return null;
            }

            // GameRules goes through the null-tolerant rules mapper above, so the event's timeout
            // types remain a lazy projection rather than a copied list.
            var domainEvent = new DomainGameRulesUpdatedEvent(dto.FixtureId, dto.UtcEventTime, ToModel(dto.GameRules))
            {
                SequenceNo = dto.SequenceNo
            };
            SetEventMetadata(dto, domainEvent);
            return domainEvent;
        }

        private static DomainGeneralGameDetailsUpdatedEvent ToModel(GeneralGameDetailsUpdatedEventDto dto)
        {
            if (dto is null)
            {
                return null;
            }

            // A null GameDetails yields an event whose details are null rather than an exception.
            var domainEvent = new DomainGeneralGameDetailsUpdatedEvent(dto.FixtureId, dto.UtcEventTime, ToModel(dto.GameDetails))
            {
                SequenceNo = dto.SequenceNo
            };
            SetEventMetadata(dto, domainEvent);
            return domainEvent;
        }

        private static DomainLicenseOptionsSetEvent ToModel(LicenseOptionsSetEventDto dto)
        {
            if (dto is null)
            {
                return null;
            }

            var domainEvent = new DomainLicenseOptionsSetEvent(dto.FixtureId, dto.UtcEventTime, ToModel(dto.Options))
            {
                SequenceNo = dto.SequenceNo
            };
            SetEventMetadata(dto, domainEvent);
            return domainEvent;
        }

        private static DomainOfficialsUpdatedEvent ToModel(OfficialsUpdatedEventDto dto)
        {
            if (dto is null)
            {
                return null;
            }

            // Officials are mapped eagerly with ToArray, so a failing OfficialType conversion
            // throws during this call, unlike the lazy Select used for timeout types. Null entries
            // survive as null elements.
            var domainEvent = new DomainOfficialsUpdatedEvent(dto.FixtureId, dto.UtcEventTime, dto.Officials?.Select(x => ToModel(x)).ToArray())
            {
                SequenceNo = dto.SequenceNo
            };
            SetEventMetadata(dto, domainEvent);
            return domainEvent;
        }

        private static DomainOperatingModeUpdatedEvent ToModel(OperatingModeUpdatedEventDto dto)
        {
            if (dto is null)
            {
                return null;
            }

            // A null OperatingMode passes through as a null mode on the event.
            var domainEvent = new DomainOperatingModeUpdatedEvent(dto.FixtureId, dto.UtcEventTime, ToModel(dto.OperatingMode))
            {
                SequenceNo = dto.SequenceNo
            };
            SetEventMetadata(dto, domainEvent);
            return domainEvent;
        }

        private static DomainPlayersOnCourtChangedEvent ToModel(PlayersOnCourtChangedEventDto dto)
        {
            if (dto is null)
            {
                return null;
            }

            // Player ids are cast to int inside a lazy Select, so the projection runs only when
            // the sequence is enumerated, and it runs again on each enumeration. A null list stays
            // null. TeamId is converted by its own overload.
            var domainEvent = new DomainPlayersOnCourtChangedEvent(dto.FixtureId, dto.UtcEventTime, ToModel(dto.TeamId), dto.PlayerOnCourtIds?.Select(x => (int)x))
            {
                SequenceNo = dto.SequenceNo
            };
            SetEventMetadata(dto, domainEvent);
            return domainEvent;
        }

        private static DomainPossessionArrowChangedEvent ToModel(PossessionArrowChangedEventDto dto)
        {
            if (dto is null)
            {
                return null;
            }

            // This follows the ball possession mapper: GameTime defaults when missing,
            // TimeActualUtc passes through, and PossessionArrow is converted by its own overload.
            var domainEvent = new DomainPossessionArrowChangedEvent(dto.FixtureId, dto.UtcEventTime, dto.TimeActualUtc, dto.GameTime.GetValueOrDefault(), ToModel(dto.PossessionArrow))
            {
                SequenceNo = dto.SequenceNo
            };
            SetEventMetadata(dto, domainEvent);
            return domainEvent;
        }

        /// <summary>
        /// Members are matched by name rather than cast, so the DTO and domain enums need not share
        /// numeric values. Any other value, such as a LocationDto cast from the unlisted integer 7,
        /// throws NotSupportedException with the message "Specified LocationDto value is not
        /// supported: 7.".
        /// </summary>
        private static DomainLocation ToModel(LocationDto dto)
        {
            switch (dto)
            {
                case LocationDto.Undefined:
                    return DomainLocation.Undefined;
                case LocationDto.Left:
                    return DomainLocation.Left;
                case LocationDto.Right:
                    return DomainLocation.Right;
                default:
                    throw new NotSupportedException(string.Format("Specified {0} value is not supported: {1}.", nameof(LocationDto), dto));
            }
        }

        /// <summary>
        /// NotSpecified is mapped like any other member. Values that are not listed throw instead
        /// of falling back to it.
        /// </summary>
        private static DomainPlayerYear ToModel(PlayerYearDto dto)
        {
            switch (dto)
            {
                case PlayerYearDto.NotSpecified:
                    return DomainPlayerYear.NotSpecified;
                case PlayerYearDto.Freshman:
                    return DomainPlayerYear.Freshman;
                case PlayerYearDto.Sophomore:
                    return DomainPlayerYear.Sophomore;
                case PlayerYearDto.Junior:
                    return DomainPlayerYear.Junior;
                case PlayerYearDto.Senior:
                    return DomainPlayerYear.Senior;
                default:
                    throw new NotSupportedException(string.Format("Specified {0} value is not supported: {1}.", nameof(PlayerYearDto), dto));
            }
        }

        /// <summary>
        /// Only two orders are accepted. This switch backs the relative position mapper, which has
        /// no null guard of its own.
        /// </summary>
        private static DomainRelativeOrder ToModel(RelativeOrderDto dto)
        {
            switch (dto)
            {
                case RelativeOrderDto.Before:
                    return DomainRelativeOrder.Before;
                case RelativeOrderDto.After:
                    return DomainRelativeOrder.After;
                default:
                    throw new NotSupportedException(string.Format("Specified {0} value is not supported: {1}.", nameof(RelativeOrderDto), dto));
            }
        }

        private static DomainShirtSet ToModel(ShirtSetDto dto)
        {
            // Unknown is a third shirt set beside Home and Away. Adding a DTO member without a case
            // here makes every message carrying it throw.
            switch (dto)
            {
                case ShirtSetDto.Unknown:
                    return DomainShirtSet.Unknown;
                case ShirtSetDto.Home:
                    return DomainShirtSet.Home;
                case ShirtSetDto.Away:
                    return DomainShirtSet.Away;
                default:
                    throw new NotSupportedException(string.Format("Specified {0} value is not supported: {1}.", nameof(ShirtSetDto), dto));
            }
        }

        /// <summary>
        /// The member name Opertator appears identically on both sides, so renaming it in either
        /// enum requires changing this case.
        /// </summary>
        private static DomainStatisticianRole ToModel(StatisticianRoleDto dto)
        {
            switch (dto)
            {
                case StatisticianRoleDto.Opertator:
                    return DomainStatisticianRole.Opertator;
                case StatisticianRoleDto.Caller:
                    return DomainStatisticianRole.Caller;
                default:
                    throw new NotSupportedException(string.Format("Specified {0} value is not supported: {1}.", nameof(StatisticianRoleDto), dto));
            }
        }

        /// <summary>
        /// This switch has the same member names as ShirtSet but works on a separate pair of enums.
        /// A value handled in one switch is not handled in the other unless both are updated.
        /// </summary>
        private static DomainTeamAdvantage ToModel(TeamAdvantageDto dto)
        {
            switch (dto)
            {
                case TeamAdvantageDto.Unknown:
                    return DomainTeamAdvantage.Unknown;
                case TeamAdvantageDto.Home:
                    return DomainTeamAdvantage.Home;
                case TeamAdvantageDto.Away:
                    return DomainTeamAdvantage.Away;
                default:
                    throw new NotSupportedException(string.Format("Specified {0} value is not supported: {1}.", nameof(TeamAdvantageDto), dto));
            }
        }
    }
}
