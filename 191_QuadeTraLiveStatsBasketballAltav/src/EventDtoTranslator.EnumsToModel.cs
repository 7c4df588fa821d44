/*
 * Converts values between the wire data contracts and the basketball domain model for
 * EventDtoTranslator. Most of it turns DTO enums into domain enums, one helper builds an options
 * object from its DTO, and two helpers turn domain enums back into DTO enums. Each enum helper is
 * a static switch that pairs members by name, so the numeric values of the two enums never need to
 * agree. Any value without a case raises NotSupportedException naming the enum type and the value.
 * The helpers keep no state and read only their argument, so call order does not matter, and being
 * private they are reachable only inside EventDtoTranslator.
 */
using System;
using QuadeTra.LiveStats.Basketball.Altavel.Domain;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events;
using QuadeTra.LiveStats.Core.Translators;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Domain.Events;

using DataContracts = QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using Events        = QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using Event = QuadeTra.LiveStats.DataContracts.Events.Event;

namespace QuadeTra.LiveStats.Basketball.Altavel.Translators
{
    public partial class EventDtoTranslator : TwoWayTranslatorBase<Event, EventDto>
    {
        #region Enumerations

        // Auto-generated

        private static ActionSubtype ToModel(DataContracts.ActionSubtypeDto dto)
        {
            // Each case returns at once, so no break is needed. The switch matches exact values,
            // so the order of the cases does not change the result.
            switch (dto)
            {
                // None is an ordinary member carried across as None, not a sign that the subtype
                // is missing; only values with no case throw.
                case DataContracts.ActionSubtypeDto.None: return ActionSubtype.None;
                case DataContracts.ActionSubtypeDto.Dunk: return ActionSubtype.Dunk;
                case DataContracts.ActionSubtypeDto.Layup: return ActionSubtype.Layup;
                case DataContracts.ActionSubtypeDto.Fadeaway: return ActionSubtype.Fadeaway;
                case DataContracts.ActionSubtypeDto.Tipin: return ActionSubtype.Tipin;
                case DataContracts.ActionSubtypeDto.Jumpshot: return ActionSubtype.Jumpshot;
                case DataContracts.ActionSubtypeDto.Alleyoop: return ActionSubtype.Alleyoop;
                case DataContracts.ActionSubtypeDto.OffensiveGoalTending: return ActionSubtype.OffensiveGoalTending;
                case DataContracts.ActionSubtypeDto.BallHandling: return ActionSubtype.BallHandling;
                case DataContracts.ActionSubtypeDto.BadPass: return ActionSubtype.BadPass;
                case DataContracts.ActionSubtypeDto.OverAndBack: return ActionSubtype.OverAndBack;
                case DataContracts.ActionSubtypeDto.BackCourt: return ActionSubtype.BackCourt;
                case DataContracts.ActionSubtypeDto.DoubleDribble: return ActionSubtype.DoubleDribble;
                // OutofBounds is spelled differently from the OutOfBounds rebound and loose-ball
                // members further down. Each is paired with the domain member of identical
                // spelling, so renaming a member on one side alone stops this code from compiling.
                case DataContracts.ActionSubtypeDto.OutofBounds: return ActionSubtype.OutofBounds;
                case DataContracts.ActionSubtypeDto.Travel: return ActionSubtype.Travel;
                case DataContracts.ActionSubtypeDto.ShotClock: return ActionSubtype.ShotClock;
                case DataContracts.ActionSubtypeDto.Defensive: return ActionSubtype.Defensive;
                case DataContracts.ActionSubtypeDto.Offensive: return ActionSubtype.Offensive;
                // The Sec members are paired by name like every other case; nothing here reads
                // them as numbers.
                case DataContracts.ActionSubtypeDto.Sec3: return ActionSubtype.Sec3;
                case DataContracts.ActionSubtypeDto.Sec5: return ActionSubtype.Sec5;
                case DataContracts.ActionSubtypeDto.Sec8: return ActionSubtype.Sec8;
                case DataContracts.ActionSubtypeDto.Sec24: return ActionSubtype.Sec24;
                case DataContracts.ActionSubtypeDto.Shooting: return ActionSubtype.Shooting;
                case DataContracts.ActionSubtypeDto.NonShooting: return ActionSubtype.NonShooting;
                case DataContracts.ActionSubtypeDto.Technical: return ActionSubtype.Technical;
                case DataContracts.ActionSubtypeDto.Unsportsmanlike: return ActionSubtype.Unsportsmanlike;
                case DataContracts.ActionSubtypeDto.UnsportsmanlikeShooting: return ActionSubtype.UnsportsmanlikeShooting;
                case DataContracts.ActionSubtypeDto.Disqualifying: return ActionSubtype.Disqualifying;
                case DataContracts.ActionSubtypeDto.DisqualifyingShooting: return ActionSubtype.DisqualifyingShooting;
                case DataContracts.ActionSubtypeDto.BenchTechnical: return ActionSubtype.BenchTechnical;
                case DataContracts.ActionSubtypeDto.CoachTechnical: return ActionSubtype.CoachTechnical;
                case DataContracts.ActionSubtypeDto.CoachDisqualifying: return ActionSubtype.CoachDisqualifying;
                case DataContracts.ActionSubtypeDto.StartPeriod: return ActionSubtype.StartPeriod;
                case DataContracts.ActionSubtypeDto.Won: return ActionSubtype.Won;
                case DataContracts.ActionSubtypeDto.Lost: return ActionSubtype.Lost;
                case DataContracts.ActionSubtypeDto.HeldBall: return ActionSubtype.HeldBall;
                case DataContracts.ActionSubtypeDto.LodgedBall: return ActionSubtype.LodgedBall;
                case DataContracts.ActionSubtypeDto.ContestedRebound: return ActionSubtype.ContestedRebound;
                case DataContracts.ActionSubtypeDto.OutOfBoundsRebound: return ActionSubtype.OutOfBoundsRebound;
                case DataContracts.ActionSubtypeDto.OutOfBoundsLooseBall: return ActionSubtype.OutOfBoundsLooseBall;
                // In and Out also exist on SubstitutionType, but this switch maps only
                // ActionSubtype members and never consults the substitution mapping.
                case DataContracts.ActionSubtypeDto.In: return ActionSubtype.In;
                case DataContracts.ActionSubtypeDto.Out: return ActionSubtype.Out;
                case DataContracts.ActionSubtypeDto.Full: return ActionSubtype.Full;
                case DataContracts.ActionSubtypeDto.Short: return ActionSubtype.Short;
                case DataContracts.ActionSubtypeDto.Officials: return ActionSubtype.Officials;
                case DataContracts.ActionSubtypeDto.Commercial: return ActionSubtype.Commercial;
                case DataContracts.ActionSubtypeDto.Other: return ActionSubtype.Other;
                // Reached for an integer cast to the enum that names no member, or for a DTO
                // member that has no case here. For example, an ActionSubtypeDto holding 999 gives
                // "Specified ActionSubtypeDto value is not supported: 999.", because an undefined
                // enum value prints as its number.
                default: throw new System.NotSupportedException($"Specified {nameof(DataContracts.ActionSubtypeDto)} value is not supported: {dto}.");
            }
        }

        /// <summary>
        /// Maps a court zone by name, from UnderBasket through the Inside and Outside members to
        /// BackCourt; Undefined passes through as its own value rather than being rejected.
        /// </summary>
        private static CourtArea ToModel(DataContracts.CourtAreaDto dto)
        {
            switch (dto)
            {
                case DataContracts.CourtAreaDto.Undefined: return CourtArea.Undefined;
                case DataContracts.CourtAreaDto.UnderBasket: return CourtArea.UnderBasket;
                case DataContracts.CourtAreaDto.InThePaint: return CourtArea.InThePaint;
                case DataContracts.CourtAreaDto.InsideRightWing: return CourtArea.InsideRightWing;
                case DataContracts.CourtAreaDto.InsideRight: return CourtArea.InsideRight;
                case DataContracts.CourtAreaDto.InsideCenter: return CourtArea.InsideCenter;
                case DataContracts.CourtAreaDto.InsideLeft: return CourtArea.InsideLeft;
                case DataContracts.CourtAreaDto.InsideLeftWing: return CourtArea.InsideLeftWing;
                case DataContracts.CourtAreaDto.OutsideRightWing: return CourtArea.OutsideRightWing;
                case DataContracts.CourtAreaDto.OutsideRight: return CourtArea.OutsideRight;
                case DataContracts.CourtAreaDto.OutsideCenter: return CourtArea.OutsideCenter;
                case DataContracts.CourtAreaDto.OutsideLeft: return CourtArea.OutsideLeft;
                case DataContracts.CourtAreaDto.OutsideLeftWing: return CourtArea.OutsideLeftWing;
                // This BackCourt belongs to CourtArea and has no link to the ActionSubtype member
                // of the same name; each switch refers only to its own pair of enums.
                case DataContracts.CourtAreaDto.BackCourt: return CourtArea.BackCourt;
                default: throw new System.NotSupportedException($"Specified {nameof(DataContracts.CourtAreaDto)} value is not supported: {dto}.");
            }
        }

        /// <summary>
        /// Maps one flag value by exact equality. A value that is not exactly one of the eight
        /// listed members, such as a bitwise combination differing from all of them, throws instead
        /// of being split into parts.
        /// </summary>
        private static GameActionFlag ToModel(DataContracts.GameActionFlagDto dto)
        {
            switch (dto)
            {
                // User sits in the same switch as the other members and gets no special handling.
                case DataContracts.GameActionFlagDto.User: return GameActionFlag.User;
                case DataContracts.GameActionFlagDto.PlayerNotOnCourt: return GameActionFlag.PlayerNotOnCourt;
                case DataContracts.GameActionFlagDto.MissingRebound: return GameActionFlag.MissingRebound;
                case DataContracts.GameActionFlagDto.InvalidFreeThrowTeam: return GameActionFlag.InvalidFreeThrowTeam;
                case DataContracts.GameActionFlagDto.FreeThrowNotLinkedToFoul: return GameActionFlag.FreeThrowNotLinkedToFoul;
                case DataContracts.GameActionFlagDto.PlayerAlreadyOnCourt: return GameActionFlag.PlayerAlreadyOnCourt;
                case DataContracts.GameActionFlagDto.RegisteredAheadGameClock: return GameActionFlag.RegisteredAheadGameClock;
                case DataContracts.GameActionFlagDto.InvalidBallPossessionForGivenAction: return GameActionFlag.InvalidBallPossessionForGivenAction;
                // An unknown flag value is rejected here rather than ignored.
                default: throw new System.NotSupportedException($"Specified {nameof(DataContracts.GameActionFlagDto)} value is not supported: {dto}.");
            }
        }

        /// <summary>
        /// Unspecified is an ordinary named case, not a catch-all; values outside the listed reasons
        /// still fall through to the exception.
        /// </summary>
        private static MatchInterruptionReason ToModel(DataContracts.MatchInterruptionReasonDto dto)
        {
            // The six DTO members map to domain members of the same names; adding a reason to the
            // DTO enum also needs a case here, or that value will throw.
            switch (dto)
            {
                case DataContracts.MatchInterruptionReasonDto.Unspecified: return MatchInterruptionReason.Unspecified;
                case DataContracts.MatchInterruptionReasonDto.Equipment: return MatchInterruptionReason.Equipment;
                case DataContracts.MatchInterruptionReasonDto.Venue: return MatchInterruptionReason.Venue;
                case DataContracts.MatchInterruptionReasonDto.Weather: return MatchInterruptionReason.Weather;
                case DataContracts.MatchInterruptionReasonDto.Spectator: return MatchInterruptionReason.Spectator;
                case DataContracts.MatchInterruptionReasonDto.Medical: return MatchInterruptionReason.Medical;
                default: throw new System.NotSupportedException($"Specified {nameof(DataContracts.MatchInterruptionReasonDto)} value is not supported: {dto}.");
            }
        }

        /// <summary>
        /// Maps a start-delay reason the same way: Unspecified is an ordinary case, and
        /// PreviousGame, TeamLate and Early pass through by name.
        /// </summary>
        private static MatchStartDelayReason ToModel(DataContracts.MatchStartDelayReasonDto dto)
        {
            switch (dto)
            {
                case DataContracts.MatchStartDelayReasonDto.Unspecified: return MatchStartDelayReason.Unspecified;
                case DataContracts.MatchStartDelayReasonDto.PreviousGame: return MatchStartDelayReason.PreviousGame;
                case DataContracts.MatchStartDelayReasonDto.TeamLate: return MatchStartDelayReason.TeamLate;
                case DataContracts.MatchStartDelayReasonDto.Early: return MatchStartDelayReason.Early;
                // Like the other defaults, the message carries both the enum name and the rejected
                // value, so a logged failure shows which mapping refused what.
                default: throw new System.NotSupportedException($"Specified {nameof(DataContracts.MatchStartDelayReasonDto)} value is not supported: {dto}.");
            }
        }

        /// <summary>
        /// Maps an official's role among seven named roles; names such as AsstScorekeeper and
        /// Operator24 are spelled the same on both sides.
        /// </summary>
        private static OfficialType ToModel(DataContracts.OfficialTypeDto dto)
        {
            switch (dto)
            {
                case DataContracts.OfficialTypeDto.Referee: return OfficialType.Referee;
                case DataContracts.OfficialTypeDto.Umpire: return OfficialType.Umpire;
                case DataContracts.OfficialTypeDto.Commissioner: return OfficialType.Commissioner;
                case DataContracts.OfficialTypeDto.Scorekeeper: return OfficialType.Scorekeeper;
                case DataContracts.OfficialTypeDto.AsstScorekeeper: return OfficialType.AsstScorekeeper;
                case DataContracts.OfficialTypeDto.Timekeeper: return OfficialType.Timekeeper;
                case DataContracts.OfficialTypeDto.Operator24: return OfficialType.Operator24;
                // Thrown for any role value outside the seven cases.
                default: throw new System.NotSupportedException($"Specified {nameof(DataContracts.OfficialTypeDto)} value is not supported: {dto}.");
            }
        }

        /// <summary>
        /// Unreliable is kept as its own status rather than being derived from a score, so it
        /// must survive translation unchanged.
        /// </summary>
        private static ScoreStatus ToModel(DataContracts.ScoreStatusDto dto)
        {
            // Exactly two cases; a status outside them fails translation rather than defaulting to
            // either one.
            switch (dto)
            {
                case DataContracts.ScoreStatusDto.Reliable: return ScoreStatus.Reliable;
                case DataContracts.ScoreStatusDto.Unreliable: return ScoreStatus.Unreliable;
                default: throw new System.NotSupportedException($"Specified {nameof(DataContracts.ScoreStatusDto)} value is not supported: {dto}.");
            }
        }

        /// <summary>
        /// Distinguishes two-point from three-point scoring; anything else is rejected.
        /// </summary>
        private static ScoringPoints ToModel(DataContracts.ScoringPointsDto dto)
        {
            // Two cases only; a DTO holding any other value throws rather than being turned into
            // Two or Three.
            switch (dto)
            {
                case DataContracts.ScoringPointsDto.Two: return ScoringPoints.Two;
                case DataContracts.ScoringPointsDto.Three: return ScoringPoints.Three;
                default: throw new System.NotSupportedException($"Specified {nameof(DataContracts.ScoringPointsDto)} value is not supported: {dto}.");
            }
        }

        /// <summary>
        /// Shot kinds map by name; ShotType carries more jump-shot kinds than the shot members of
        /// the subtype list, and an unlisted value throws here.
        /// </summary>
        private static ShotType ToModel(DataContracts.ShotTypeDto dto)
        {
            // These names use different casing from the ActionSubtype shot members (TipIn,
            // JumpShot, AlleyOop against Tipin, Jumpshot, Alleyoop), so the two are distinct
            // enums, each with its own switch.
            switch (dto)
            {
                case DataContracts.ShotTypeDto.None: return ShotType.None;
                case DataContracts.ShotTypeDto.Dunk: return ShotType.Dunk;
                case DataContracts.ShotTypeDto.Layup: return ShotType.Layup;
                case DataContracts.ShotTypeDto.Fadeaway: return ShotType.Fadeaway;
                case DataContracts.ShotTypeDto.TipIn: return ShotType.TipIn;
                case DataContracts.ShotTypeDto.JumpShot: return ShotType.JumpShot;
                case DataContracts.ShotTypeDto.AlleyOop: return ShotType.AlleyOop;
                case DataContracts.ShotTypeDto.FloatingJumpShot: return ShotType.FloatingJumpShot;
                case DataContracts.ShotTypeDto.FadeawayJumpShot: return ShotType.FadeawayJumpShot;
                case DataContracts.ShotTypeDto.TurnaroundJumpShot: return ShotType.TurnaroundJumpShot;
                case DataContracts.ShotTypeDto.StepBackJumpShot: return ShotType.StepBackJumpShot;
                case DataContracts.ShotTypeDto.PullUpJumpShot: return ShotType.PullUpJumpShot;
                case DataContracts.ShotTypeDto.HookShot: return ShotType.HookShot;
                case DataContracts.ShotTypeDto.DrivingLayup: return ShotType.DrivingLayup;
                // Also reached by any shot member added to the DTO enum without a matching case
                // here.
                default: throw new System.NotSupportedException($"Specified {nameof(DataContracts.ShotTypeDto)} value is not supported: {dto}.");
            }
        }

        /// <summary>
        /// Only In and Out substitutions are accepted.
        /// </summary>
        private static SubstitutionType ToModel(DataContracts.SubstitutionTypeDto dto)
        {
            // Substitution direction has its own enum and is not taken from the In and Out members
            // of ActionSubtype.
            switch (dto)
            {
                case DataContracts.SubstitutionTypeDto.In: return SubstitutionType.In;
                case DataContracts.SubstitutionTypeDto.Out: return SubstitutionType.Out;
                default: throw new System.NotSupportedException($"Specified {nameof(DataContracts.SubstitutionTypeDto)} value is not supported: {dto}.");
            }
        }

        /// <summary>
        /// Unspecified is a valid target alongside the two teams, so callers must not assume the
        /// result always names a team.
        /// </summary>
        private static TeamId ToModel(DataContracts.TeamIdDto dto)
        {
            // Only Unspecified, Team1 and Team2 can reach the model; a TeamIdDto holding any other
            // value throws.
            switch (dto)
            {
                case DataContracts.TeamIdDto.Unspecified: return TeamId.Unspecified;
                case DataContracts.TeamIdDto.Team1: return TeamId.Team1;
                case DataContracts.TeamIdDto.Team2: return TeamId.Team2;
                default: throw new System.NotSupportedException($"Specified {nameof(DataContracts.TeamIdDto)} value is not supported: {dto}.");
            }
        }

        /// <summary>
        /// Distinguishes coaches from assistant coaches; other team roles are rejected.
        /// </summary>
        private static TeamMemberType ToModel(DataContracts.TeamMemberTypeDto dto)
        {
            // Both coaching roles pass by name; the message below reports any other value.
            switch (dto)
            {
                case DataContracts.TeamMemberTypeDto.Coach: return TeamMemberType.Coach;
                case DataContracts.TeamMemberTypeDto.AssistantCoach: return TeamMemberType.AssistantCoach;
                default: throw new System.NotSupportedException($"Specified {nameof(DataContracts.TeamMemberTypeDto)} value is not supported: {dto}.");
            }
        }

        /// <summary>
        /// Maps how timeouts are counted, per Half or per Period; no third style is accepted.
        /// </summary>
        private static TimeoutCountingStyle ToModel(DataContracts.TimeoutCountingStyleDto dto)
        {
            switch (dto)
            {
                case DataContracts.TimeoutCountingStyleDto.Half: return TimeoutCountingStyle.Half;
                case DataContracts.TimeoutCountingStyleDto.Period: return TimeoutCountingStyle.Period;
                default: throw new System.NotSupportedException($"Specified {nameof(DataContracts.TimeoutCountingStyleDto)} value is not supported: {dto}.");
            }
        }

        #endregion
        #region Complex types

        // Custom-made

        private static LicenseOptions ToModel(DataContracts.LicenseOptionsDto dto)
        {
            // A null DTO gives a null model rather than an exception, unlike the enum helpers,
            // whose value-type arguments can never be null; callers must handle a null
            // LicenseOptions.
            if (dto == null) return null;

            // Each of the 26 settings is passed through from the DTO property of matching name.
            // Named arguments bind each value to its parameter by name, so reordering the
            // constructor's parameters cannot silently swap two settings of the same type. A
            // constructor parameter added without a default must also be supplied here, or the
            // code will not compile.
            return new LicenseOptions(
                allowChangeRulesets: dto.AllowChangeRulesets,
                turnoverLocationRequired: dto.TurnoverLocationRequired,
                foulLocationRequired: dto.FoulLocationRequired,
                applyAutoTeamReboundsForFreeThrows: dto.ApplyAutoTeamReboundsForFreeThrows,
                applyAutoDeadReboundsForFreeThrows: dto.ApplyAutoDeadReboundsForFreeThrows,
                includeFreeThrowsAsSecondChancePoints: dto.IncludeFreeThrowsAsSecondChancePoints,
                includeFreeThrowsAsPointsFromTurnovers: dto.IncludeFreeThrowsAsPointsFromTurnovers,
                includeFreeThrowsAsFastBreakPoints: dto.IncludeFreeThrowsAsFastBreakPoints,
                setReportHeader: dto.SetReportHeader,
                setReportFooter: dto.SetReportFooter,
                setBoxScore: dto.SetBoxScore,
                allowChangeEfficiencyDisplay: dto.AllowChangeEfficiencyDisplay,
                changeReportLanguage: dto.ChangeReportLanguage,
                changeReportPack: dto.ChangeReportPack,
                nameDisplayInternationalFormat: dto.NameDisplayInternationalFormat,
                scoreboard: dto.Scoreboard,
                tvfeed: dto.Tvfeed,
                allowUnregisteredPlayers: dto.AllowUnregisteredPlayers,
                allowEditingPlayers: dto.AllowEditingPlayers,
                allowAddingPlayers: dto.AllowAddingPlayers,
                allowEditingOfficials: dto.AllowEditingOfficials,
                allowAddingOfficials: dto.AllowAddingOfficials,
                allowEditingGameDetails: dto.AllowEditingGameDetails,
                allowEditingPlayerDetails: dto.AllowEditingPlayerDetails,
                showEfficiency: dto.ShowEfficiency,
                allowPostGameEdits: dto.AllowPostGameEdits
            );
        }

        #endregion
        #region Enumerations

        // Auto-generated

        private static Events.LocationDto ToDto(Location model)
        {
            // Goes the other way, from the domain Location to Events.LocationDto, which lives in
            // the Events contracts namespace rather than under the DataContracts alias the ToModel
            // helpers use.
            switch (model)
            {
                // Undefined is emitted as Undefined, so an unset location still reaches the DTO
                // instead of throwing.
                case Location.Undefined: return Events.LocationDto.Undefined;
                case Location.Left: return Events.LocationDto.Left;
                case Location.Right: return Events.LocationDto.Right;
                // The message names the domain type Location, since here the rejected input is the
                // model value.
                default: throw new System.NotSupportedException($"Specified {nameof(Location)} value is not supported: {model}.");
            }
        }

        /// <summary>
        /// Only Before and After exist; any other cast value is rejected before it reaches the
        /// wire.
        /// </summary>
        private static Events.RelativeOrderDto ToDto(RelativeOrder model)
        {
            // Converts the domain RelativeOrder into the Events contract enum by name, with the
            // same two-case closed set in both directions of naming.
            switch (model)
            {
                case RelativeOrder.Before: return Events.RelativeOrderDto.Before;
                case RelativeOrder.After: return Events.RelativeOrderDto.After;
                // Names RelativeOrder, the model type, in the message, matching the other ToDto
                // helper.
                default: throw new System.NotSupportedException($"Specified {nameof(RelativeOrder)} value is not supported: {model}.");
            }
        }

        #endregion
    }
}
