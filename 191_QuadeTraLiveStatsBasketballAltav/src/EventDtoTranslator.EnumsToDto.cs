/*
 * Converts parts of an event into their DTO forms for the two-way event translator: event metadata
 * in both directions, a set of enums into their DTO enums, and license options into their DTO.
 * Each enum converter is a private static overload named ToDto, chosen by the argument's static
 * type. It switches over the listed members and returns the DTO member of the same name. A value
 * with no case, whether a newly added member or an integer cast to the enum, falls out of the
 * switch into a NotSupportedException that names the enum type and the value, so translation fails
 * instead of guessing. The metadata helpers and the license copy hold no state and can be called
 * in any order.
 */
using System;
using QuadeTra.LiveStats.Core.Translators;
using QuadeTra.LiveStats.Domain.Events;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.Domain;
using QuadeTra.LiveStats.DataContracts.Events;
using Event = QuadeTra.LiveStats.DataContracts.Events.Event;
using EventMetadata = QuadeTra.LiveStats.Domain.Events.EventMetadata;

namespace QuadeTra.LiveStats.Basketball.Altavel.Translators
{
    public partial class EventDtoTranslator : TwoWayTranslatorBase<Event, EventDto>
    {
        /// <summary>
        /// Copies the command, correlation and user ids from the event's metadata onto the flat
        /// properties of the DTO. The DTO is changed in place and nothing is returned.
        /// </summary>
        private static void SetEventDtoMetadata(Event model, EventDto dto)
        {
            // Metadata is read once into a local, so the null check and the three reads below all
            // see the same object.
            var eventMetadata = model.Metadata;
            // With no metadata, the DTO's three id properties are left exactly as they were rather
            // than reset, so a reused DTO keeps any earlier values.
            if (eventMetadata != null)
            {
                dto.CommandId = eventMetadata.CommandId;
                dto.CorrelationId = eventMetadata.CorrelationId;
                dto.UserId = eventMetadata.UserId;
            }
        }

        /// <summary>
        /// Builds a new EventMetadata from the DTO and hands it to the event through SetMetadata,
        /// even when the DTO carries no metadata. It reads the ids from the nested dto.Metadata
        /// object, while SetEventDtoMetadata writes them to the DTO's top-level CommandId,
        /// CorrelationId and UserId properties.
        /// </summary>
        private static void SetEventMetadata(EventDto dto, LiveStats.Domain.Events.Event model)
        {
            // Each ?. yields null when dto.Metadata is null, and ?? turns the two Guid ids into
            // Guid.Empty, while UserId has no fallback and passes through as null. Example: a DTO
            // with Metadata = null produces EventMetadata(Guid.Empty, Guid.Empty, null), so
            // SetMetadata is always called with a newly created, non-null object.
            model.SetMetadata(new EventMetadata(dto.Metadata?.CommandId ?? Guid.Empty, dto.Metadata?.CorrelationId ?? Guid.Empty, dto.Metadata?.UserId));
        }

        /// <summary>
        /// Maps each listed action subtype to the DTO member of the same name. Matching is by enum
        /// member, not by number, so the two enums may number their members differently and
        /// ActionSubtype.Sec24 still becomes ActionSubtypeDto.Sec24. A new ActionSubtype member
        /// needs its own case here, or events that use it throw on translation.
        /// </summary>
        private static ActionSubtypeDto ToDto(ActionSubtype model)
        {
            // Each case returns at once, so there is no fall-through between cases and the order
            // of the cases does not change the result.
            switch (model)
            {
                case ActionSubtype.None:
                    return ActionSubtypeDto.None;
                case ActionSubtype.Dunk:
                    return ActionSubtypeDto.Dunk;
                case ActionSubtype.Layup:
                    return ActionSubtypeDto.Layup;
                case ActionSubtype.Fadeaway:
                    return ActionSubtypeDto.Fadeaway;
                case ActionSubtype.Tipin:
                    return ActionSubtypeDto.Tipin;
                case ActionSubtype.Jumpshot:
                    return ActionSubtypeDto.Jumpshot;
                case ActionSubtype.Alleyoop:
                    return ActionSubtypeDto.Alleyoop;
                case ActionSubtype.OffensiveGoalTending:
                    return ActionSubtypeDto.OffensiveGoalTending;
                case ActionSubtype.BallHandling:
                    return ActionSubtypeDto.BallHandling;
                case ActionSubtype.BadPass:
                    return ActionSubtypeDto.BadPass;
                case ActionSubtype.OverAndBack:
                    return ActionSubtypeDto.OverAndBack;
                case ActionSubtype.BackCourt:
                    return ActionSubtypeDto.BackCourt;
                case ActionSubtype.DoubleDribble:
                    return ActionSubtypeDto.DoubleDribble;
                case ActionSubtype.OutofBounds:
                    return ActionSubtypeDto.OutofBounds;
                case ActionSubtype.Travel:
                    return ActionSubtypeDto.Travel;
                case ActionSubtype.ShotClock:
                    return ActionSubtypeDto.ShotClock;
                case ActionSubtype.Defensive:
                    return ActionSubtypeDto.Defensive;
                case ActionSubtype.Offensive:
                    return ActionSubtypeDto.Offensive;
                case ActionSubtype.Sec3:
                    return ActionSubtypeDto.Sec3;
                case ActionSubtype.Sec5:
                    return ActionSubtypeDto.Sec5;
                case ActionSubtype.Sec8:
                    return ActionSubtypeDto.Sec8;
                case ActionSubtype.Sec24:
                    return ActionSubtypeDto.Sec24;
                case ActionSubtype.Shooting:
                    return ActionSubtypeDto.Shooting;
                case ActionSubtype.NonShooting:
                    return ActionSubtypeDto.NonShooting;
                case ActionSubtype.Technical:
                    return ActionSubtypeDto.Technical;
                case ActionSubtype.Unsportsmanlike:
                    return ActionSubtypeDto.Unsportsmanlike;
                case ActionSubtype.UnsportsmanlikeShooting:
                    return ActionSubtypeDto.UnsportsmanlikeShooting;
                case ActionSubtype.Disqualifying:
                    return ActionSubtypeDto.Disqualifying;
                case ActionSubtype.DisqualifyingShooting:
                    return ActionSubtypeDto.DisqualifyingShooting;
                case ActionSubtype.BenchTechnical:
                    return ActionSubtypeDto.BenchTechnical;
                case ActionSubtype.CoachTechnical:
                    return ActionSubtypeDto.CoachTechnical;
                case ActionSubtype.CoachDisqualifying:
                    return ActionSubtypeDto.CoachDisqualifying;
                case ActionSubtype.StartPeriod:
                    return ActionSubtypeDto.StartPeriod;
                case ActionSubtype.Won:
                    return ActionSubtypeDto.Won;
                case ActionSubtype.Lost:
                    return ActionSubtypeDto.Lost;
                case ActionSubtype.HeldBall:
                    return ActionSubtypeDto.HeldBall;
                case ActionSubtype.LodgedBall:
                    return ActionSubtypeDto.LodgedBall;
                case ActionSubtype.ContestedRebound:
                    return ActionSubtypeDto.ContestedRebound;
                case ActionSubtype.OutOfBoundsRebound:
                    return ActionSubtypeDto.OutOfBoundsRebound;
                case ActionSubtype.OutOfBoundsLooseBall:
                    return ActionSubtypeDto.OutOfBoundsLooseBall;
                case ActionSubtype.In:
                    return ActionSubtypeDto.In;
                case ActionSubtype.Out:
                    return ActionSubtypeDto.Out;
                case ActionSubtype.Full:
                    return ActionSubtypeDto.Full;
                case ActionSubtype.Short:
                    return ActionSubtypeDto.Short;
                case ActionSubtype.Officials:
                    return ActionSubtypeDto.Officials;
                case ActionSubtype.Commercial:
                    return ActionSubtypeDto.Commercial;
                case ActionSubtype.Other:
                    return ActionSubtypeDto.Other;
            }

            // Reached only when no case returned. For an undefined value such as
            // (ActionSubtype)999, the interpolated {model} prints the number, which gives
            // "Specified ActionSubtype value is not supported: 999."
            throw new NotSupportedException($"Specified {nameof(ActionSubtype)} value is not supported: {model}.");
        }

        /// <summary>
        /// Name-for-name mapping of court areas. Undefined is an explicit case, so only values
        /// outside the listed members reach the exception.
        /// </summary>
        private static CourtAreaDto ToDto(CourtArea model)
        {
            // Case labels compare enum constants, so a value cast from an integer that matches no
            // member, for example (CourtArea)42, skips every case and falls through to the
            // exception below.
            switch (model)
            {
                case CourtArea.Undefined:
                    return CourtAreaDto.Undefined;
                case CourtArea.UnderBasket:
                    return CourtAreaDto.UnderBasket;
                case CourtArea.InThePaint:
                    return CourtAreaDto.InThePaint;
                case CourtArea.InsideRightWing:
                    return CourtAreaDto.InsideRightWing;
                case CourtArea.InsideRight:
                    return CourtAreaDto.InsideRight;
                case CourtArea.InsideCenter:
                    return CourtAreaDto.InsideCenter;
                case CourtArea.InsideLeft:
                    return CourtAreaDto.InsideLeft;
                case CourtArea.InsideLeftWing:
                    return CourtAreaDto.InsideLeftWing;
                case CourtArea.OutsideRightWing:
                    return CourtAreaDto.OutsideRightWing;
                case CourtArea.OutsideRight:
                    return CourtAreaDto.OutsideRight;
                case CourtArea.OutsideCenter:
                    return CourtAreaDto.OutsideCenter;
                case CourtArea.OutsideLeft:
                    return CourtAreaDto.OutsideLeft;
                case CourtArea.OutsideLeftWing:
                    return CourtAreaDto.OutsideLeftWing;
                case CourtArea.BackCourt:
                    return CourtAreaDto.BackCourt;
            }

            throw new NotSupportedException($"Specified {nameof(CourtArea)} value is not supported: {model}.");
        }

        /// <summary>
        /// Maps the eight listed flags name-for-name. There is no None case, so the enum's default
        /// value translates only if one of these members happens to equal it. A value built by
        /// combining members with bitwise OR, such as User | MissingRebound, throws unless it
        /// equals one of the listed members.
        /// </summary>
        private static GameActionFlagDto ToDto(GameActionFlag model)
        {
            switch (model)
            {
                case GameActionFlag.User:
                    return GameActionFlagDto.User;
                case GameActionFlag.PlayerNotOnCourt:
                    return GameActionFlagDto.PlayerNotOnCourt;
                case GameActionFlag.MissingRebound:
                    return GameActionFlagDto.MissingRebound;
                case GameActionFlag.InvalidFreeThrowTeam:
                    return GameActionFlagDto.InvalidFreeThrowTeam;
                case GameActionFlag.FreeThrowNotLinkedToFoul:
                    return GameActionFlagDto.FreeThrowNotLinkedToFoul;
                case GameActionFlag.PlayerAlreadyOnCourt:
                    return GameActionFlagDto.PlayerAlreadyOnCourt;
                case GameActionFlag.RegisteredAheadGameClock:
                    return GameActionFlagDto.RegisteredAheadGameClock;
                case GameActionFlag.InvalidBallPossessionForGivenAction:
                    return GameActionFlagDto.InvalidBallPossessionForGivenAction;
            }

            throw new NotSupportedException($"Specified {nameof(GameActionFlag)} value is not supported: {model}.");
        }

        /// <summary>
        /// Name-for-name mapping of interruption reasons. Unspecified is a regular case, not a
        /// fallback, so unlisted values still throw.
        /// </summary>
        private static MatchInterruptionReasonDto ToDto(MatchInterruptionReason model)
        {
            // Has no side effects, so the exception only aborts the caller's translation and
            // leaves no partly built result from this method.
            switch (model)
            {
                case MatchInterruptionReason.Unspecified:
                    return MatchInterruptionReasonDto.Unspecified;
                case MatchInterruptionReason.Equipment:
                    return MatchInterruptionReasonDto.Equipment;
                case MatchInterruptionReason.Venue:
                    return MatchInterruptionReasonDto.Venue;
                case MatchInterruptionReason.Weather:
                    return MatchInterruptionReasonDto.Weather;
                case MatchInterruptionReason.Spectator:
                    return MatchInterruptionReasonDto.Spectator;
                case MatchInterruptionReason.Medical:
                    return MatchInterruptionReasonDto.Medical;
            }

            throw new NotSupportedException($"Specified {nameof(MatchInterruptionReason)} value is not supported: {model}.");
        }

        /// <summary>
        /// Name-for-name mapping of start delay reasons. As with interruptions, Unspecified does not
        /// catch unlisted values.
        /// </summary>
        private static MatchStartDelayReasonDto ToDto(MatchStartDelayReason model)
        {
            switch (model)
            {
                case MatchStartDelayReason.Unspecified:
                    return MatchStartDelayReasonDto.Unspecified;
                case MatchStartDelayReason.PreviousGame:
                    return MatchStartDelayReasonDto.PreviousGame;
                case MatchStartDelayReason.TeamLate:
                    return MatchStartDelayReasonDto.TeamLate;
                case MatchStartDelayReason.Early:
                    return MatchStartDelayReasonDto.Early;
            }

            throw new NotSupportedException($"Specified {nameof(MatchStartDelayReason)} value is not supported: {model}.");
        }

        /// <summary>
        /// Name-for-name mapping of official kinds. Scorekeeper and AsstScorekeeper are separate
        /// members and must stay separate cases.
        /// </summary>
        private static OfficialTypeDto ToDto(OfficialType model)
        {
            // Apart from the scorekeeper pair, each official kind likewise maps by its own name,
            // and a kind added to OfficialType needs a case here before it can be translated.
            switch (model)
            {
                case OfficialType.Referee:
                    return OfficialTypeDto.Referee;
                case OfficialType.Umpire:
                    return OfficialTypeDto.Umpire;
                case OfficialType.Commissioner:
                    return OfficialTypeDto.Commissioner;
                case OfficialType.Scorekeeper:
                    return OfficialTypeDto.Scorekeeper;
                case OfficialType.AsstScorekeeper:
                    return OfficialTypeDto.AsstScorekeeper;
                case OfficialType.Timekeeper:
                    return OfficialTypeDto.Timekeeper;
                case OfficialType.Operator24:
                    return OfficialTypeDto.Operator24;
            }

            throw new NotSupportedException($"Specified {nameof(OfficialType)} value is not supported: {model}.");
        }

        /// <summary>
        /// Only Reliable and Unreliable are accepted. Any other value, including the enum's default if
        /// that is neither, throws.
        /// </summary>
        private static ScoreStatusDto ToDto(ScoreStatus model)
        {
            switch (model)
            {
                case ScoreStatus.Reliable:
                    return ScoreStatusDto.Reliable;
                case ScoreStatus.Unreliable:
                    return ScoreStatusDto.Unreliable;
            }

            throw new NotSupportedException($"Specified {nameof(ScoreStatus)} value is not supported: {model}.");
        }

        /// <summary>
        /// Only Two and Three are accepted. Any other ScoringPoints value makes translation throw
        /// rather than pass through a point count.
        /// </summary>
        private static ScoringPointsDto ToDto(ScoringPoints model)
        {
            // Example: ScoringPoints.Three returns ScoringPointsDto.Three. The numeric value
            // behind either member is never read or compared here, so the DTO member does not
            // carry a point count by number.
            switch (model)
            {
                case ScoringPoints.Two:
                    return ScoringPointsDto.Two;
                case ScoringPoints.Three:
                    return ScoringPointsDto.Three;
            }

            throw new NotSupportedException($"Specified {nameof(ScoringPoints)} value is not supported: {model}.");
        }

        /// <summary>
        /// Name-for-name mapping of shot kinds. None is an explicit case, and any unlisted
        /// member throws.
        /// </summary>
        private static ShotTypeDto ToDto(ShotType model)
        {
            // ShotType has its own members, spelled differently from ActionSubtype's: TipIn,
            // JumpShot and AlleyOop against Tipin, Jumpshot and Alleyoop. The compiler picks this
            // overload only for an argument typed as ShotType, so the two enums cannot be swapped
            // by accident here.
            switch (model)
            {
                case ShotType.None:
                    return ShotTypeDto.None;
                case ShotType.Dunk:
                    return ShotTypeDto.Dunk;
                case ShotType.Layup:
                    return ShotTypeDto.Layup;
                case ShotType.Fadeaway:
                    return ShotTypeDto.Fadeaway;
                case ShotType.TipIn:
                    return ShotTypeDto.TipIn;
                case ShotType.JumpShot:
                    return ShotTypeDto.JumpShot;
                case ShotType.AlleyOop:
                    return ShotTypeDto.AlleyOop;
                case ShotType.FloatingJumpShot:
                    return ShotTypeDto.FloatingJumpShot;
                case ShotType.FadeawayJumpShot:
                    return ShotTypeDto.FadeawayJumpShot;
                case ShotType.TurnaroundJumpShot:
                    return ShotTypeDto.TurnaroundJumpShot;
                case ShotType.StepBackJumpShot:
                    return ShotTypeDto.StepBackJumpShot;
                case ShotType.PullUpJumpShot:
                    return ShotTypeDto.PullUpJumpShot;
                case ShotType.HookShot:
                    return ShotTypeDto.HookShot;
                case ShotType.DrivingLayup:
                    return ShotTypeDto.DrivingLayup;
            }

            throw new NotSupportedException($"Specified {nameof(ShotType)} value is not supported: {model}.");
        }

        /// <summary>
        /// Only In and Out are accepted. Every other value throws.
        /// </summary>
        private static SubstitutionTypeDto ToDto(SubstitutionType model)
        {
            switch (model)
            {
                case SubstitutionType.In:
                    return SubstitutionTypeDto.In;
                case SubstitutionType.Out:
                    return SubstitutionTypeDto.Out;
            }

            throw new NotSupportedException($"Specified {nameof(SubstitutionType)} value is not supported: {model}.");
        }

        /// <summary>
        /// Unspecified is a valid result alongside Team1 and Team2, so events not tied to a team
        /// still translate.
        /// Values outside these three throw.
        /// </summary>
        private static TeamIdDto ToDto(TeamId model)
        {
            // Unspecified is matched by member, not by number, so TeamId.Unspecified becomes
            // TeamIdDto.Unspecified whatever numeric value either enum gives it.
            switch (model)
            {
                case TeamId.Unspecified:
                    return TeamIdDto.Unspecified;
                case TeamId.Team1:
                    return TeamIdDto.Team1;
                case TeamId.Team2:
                    return TeamIdDto.Team2;
            }

            throw new NotSupportedException($"Specified {nameof(TeamId)} value is not supported: {model}.");
        }

        /// <summary>
        /// Only Coach and AssistantCoach are accepted. Any other member kind throws.
        /// </summary>
        private static TeamMemberTypeDto ToDto(TeamMemberType model)
        {
            switch (model)
            {
                case TeamMemberType.Coach:
                    return TeamMemberTypeDto.Coach;
                case TeamMemberType.AssistantCoach:
                    return TeamMemberTypeDto.AssistantCoach;
            }

            throw new NotSupportedException($"Specified {nameof(TeamMemberType)} value is not supported: {model}.");
        }

        /// <summary>
        /// Only the two listed counting styles (Half, Period) are accepted. Any other value throws.
        /// </summary>
        private static TimeoutCountingStyleDto ToDto(TimeoutCountingStyle model)
        {
            switch (model)
            {
                case TimeoutCountingStyle.Half:
                    return TimeoutCountingStyleDto.Half;
                case TimeoutCountingStyle.Period:
                    return TimeoutCountingStyleDto.Period;
            }

            throw new NotSupportedException($"Specified {nameof(TimeoutCountingStyle)} value is not supported: {model}.");
        }

        /// <summary>
        /// Copies license options one property at a time. A null model gives a null result, so a
        /// missing options object stays missing in the DTO rather than becoming one filled with
        /// default values.
        /// </summary>
        private static LicenseOptionsDto ToDto(LicenseOptions model)
        {
            // This check must come first, since every assignment in the initializer below
            // dereferences the model.
            if (model == null)
                return null;

            // Each property is assigned by name from the model. A property added to both types but
            // not listed here keeps the DTO's default value after translation. Unlike an unmapped
            // enum value, that gap is not reported by any exception, so this list needs the same
            // upkeep as the enum switches.
            return new LicenseOptionsDto
            {
                AllowChangeRulesets = model.AllowChangeRulesets,
                TurnoverLocationRequired = model.TurnoverLocationRequired,
                FoulLocationRequired = model.FoulLocationRequired,
                ApplyAutoTeamReboundsForFreeThrows = model.ApplyAutoTeamReboundsForFreeThrows,
                ApplyAutoDeadReboundsForFreeThrows = model.ApplyAutoDeadReboundsForFreeThrows,
                IncludeFreeThrowsAsSecondChancePoints = model.IncludeFreeThrowsAsSecondChancePoints,
                IncludeFreeThrowsAsPointsFromTurnovers = model.IncludeFreeThrowsAsPointsFromTurnovers,
                IncludeFreeThrowsAsFastBreakPoints = model.IncludeFreeThrowsAsFastBreakPoints,
                SetReportHeader = model.SetReportHeader,
                SetReportFooter = model.SetReportFooter,
                SetBoxScore = model.SetBoxScore,
                AllowChangeEfficiencyDisplay = model.AllowChangeEfficiencyDisplay,
                ChangeReportLanguage = model.ChangeReportLanguage,
                ChangeReportPack = model.ChangeReportPack,
                ShowEfficiency = model.ShowEfficiency,
                NameDisplayInternationalFormat = model.NameDisplayInternationalFormat,
                Scoreboard = model.Scoreboard,
                Tvfeed = model.Tvfeed,
                AllowUnregisteredPlayers = model.AllowUnregisteredPlayers,
                AllowEditingPlayers = model.AllowEditingPlayers,
                AllowAddingPlayers = model.AllowAddingPlayers,
                AllowEditingOfficials = model.AllowEditingOfficials,
                AllowAddingOfficials = model.AllowAddingOfficials,
                AllowEditingGameDetails = model.AllowEditingGameDetails,
                AllowEditingPlayerDetails = model.AllowEditingPlayerDetails,
                AllowPostGameEdits = model.AllowPostGameEdits
            };
        }
    }
}
