using System;
using QuadeTra.LiveStats.Basketball.Altavel.Domain;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events;
using QuadeTra.LiveStats.Core.Translators;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Domain.Events;

using DataContracts = QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using Events        = QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.Translators
{
    public partial class EventDtoTranslator : TwoWayTranslatorBase<Event, EventDto>
    {
        #region Enumerations

        // Auto-generated

        private static ActionSubtype ToModel(DataContracts.ActionSubtypeDto dto)
        {
            // Maps each wire subtype to the model value of the same name; there is no fallback, so
            // a subtype added to the contract but not listed here throws rather than being
            // silently reinterpreted as another value.
            switch (dto)
            {
                case DataContracts.ActionSubtypeDto.UserDefined: return ActionSubtype.UserDefined;
                case DataContracts.ActionSubtypeDto.Regular: return ActionSubtype.Regular;
                case DataContracts.ActionSubtypeDto.EndOfFirstQuarter: return ActionSubtype.EndOfFirstQuarter;
                case DataContracts.ActionSubtypeDto.EndOfSecondQuarter: return ActionSubtype.EndOfSecondQuarter;
                case DataContracts.ActionSubtypeDto.EndOfThirdQuarter: return ActionSubtype.EndOfThirdQuarter;
                case DataContracts.ActionSubtypeDto.EndOfFourthQuarter: return ActionSubtype.EndOfFourthQuarter;
                case DataContracts.ActionSubtypeDto.EndOfFirstExtraPeriod: return ActionSubtype.EndOfFirstExtraPeriod;
                case DataContracts.ActionSubtypeDto.EndOfSecondExtraPeriod: return ActionSubtype.EndOfSecondExtraPeriod;
                case DataContracts.ActionSubtypeDto.EndOfThirdExtraPeriod: return ActionSubtype.EndOfThirdExtraPeriod;
                case DataContracts.ActionSubtypeDto.EndOfFourthExtraPeriod: return ActionSubtype.EndOfFourthExtraPeriod;
                case DataContracts.ActionSubtypeDto.EndOfFifthExtraPeriod: return ActionSubtype.EndOfFifthExtraPeriod;
                case DataContracts.ActionSubtypeDto.EndOfSixthExtraPeriod: return ActionSubtype.EndOfSixthExtraPeriod;
                case DataContracts.ActionSubtypeDto.EndOfSeventhExtraPeriod: return ActionSubtype.EndOfSeventhExtraPeriod;
                case DataContracts.ActionSubtypeDto.EndOfEighthExtraPeriod: return ActionSubtype.EndOfEighthExtraPeriod;
                case DataContracts.ActionSubtypeDto.EndOfNinthExtraPeriod: return ActionSubtype.EndOfNinthExtraPeriod;
                case DataContracts.ActionSubtypeDto.EndOfTenthExtraPeriod: return ActionSubtype.EndOfTenthExtraPeriod;
                // The shot-distance and free-throw members from here on repeat the names in
                // ShotType, so a change to one list usually needs the matching case in the
                // ShotType mapping below.
                case DataContracts.ActionSubtypeDto.Distance3P: return ActionSubtype.Distance3P;
                case DataContracts.ActionSubtypeDto.DistanceUpTo3P: return ActionSubtype.DistanceUpTo3P;
                case DataContracts.ActionSubtypeDto.Distance2P: return ActionSubtype.Distance2P;
                case DataContracts.ActionSubtypeDto.DistanceUpTo2P: return ActionSubtype.DistanceUpTo2P;
                case DataContracts.ActionSubtypeDto.Inside2PDistance: return ActionSubtype.Inside2PDistance;
                case DataContracts.ActionSubtypeDto.Zone2P: return ActionSubtype.Zone2P;
                case DataContracts.ActionSubtypeDto.NonZone2P: return ActionSubtype.NonZone2P;
                case DataContracts.ActionSubtypeDto.FreeThrow: return ActionSubtype.FreeThrow;
                case DataContracts.ActionSubtypeDto.NoShot: return ActionSubtype.NoShot;
                case DataContracts.ActionSubtypeDto.FirstOfTwoFreeThrows: return ActionSubtype.FirstOfTwoFreeThrows;
                case DataContracts.ActionSubtypeDto.SecondOfTwoFreeThrows: return ActionSubtype.SecondOfTwoFreeThrows;
                case DataContracts.ActionSubtypeDto.FirstOfThreeFreeThrows: return ActionSubtype.FirstOfThreeFreeThrows;
                case DataContracts.ActionSubtypeDto.SecondOfThreeFreeThrows: return ActionSubtype.SecondOfThreeFreeThrows;
                case DataContracts.ActionSubtypeDto.ThirdOfThreeFreeThrows: return ActionSubtype.ThirdOfThreeFreeThrows;
                // Regulation, period and half endings are distinct values from the quarter and
                // extra-period endings above; each maps one to one and none is folded into
                // another.
                case DataContracts.ActionSubtypeDto.EndOfRegulation: return ActionSubtype.EndOfRegulation;
                case DataContracts.ActionSubtypeDto.EndOfFirstPeriod: return ActionSubtype.EndOfFirstPeriod;
                case DataContracts.ActionSubtypeDto.EndOfSecondPeriod: return ActionSubtype.EndOfSecondPeriod;
                case DataContracts.ActionSubtypeDto.EndOfThirdPeriod: return ActionSubtype.EndOfThirdPeriod;
                case DataContracts.ActionSubtypeDto.EndOfFourthPeriod: return ActionSubtype.EndOfFourthPeriod;
                case DataContracts.ActionSubtypeDto.EndOfFifthPeriod: return ActionSubtype.EndOfFifthPeriod;
                case DataContracts.ActionSubtypeDto.EndOfSixthPeriod: return ActionSubtype.EndOfSixthPeriod;
                case DataContracts.ActionSubtypeDto.EndOfSeventhPeriod: return ActionSubtype.EndOfSeventhPeriod;
                case DataContracts.ActionSubtypeDto.EndOfEighthPeriod: return ActionSubtype.EndOfEighthPeriod;
                case DataContracts.ActionSubtypeDto.EndOfNinthPeriod: return ActionSubtype.EndOfNinthPeriod;
                case DataContracts.ActionSubtypeDto.EndOfTenthPeriod: return ActionSubtype.EndOfTenthPeriod;
                case DataContracts.ActionSubtypeDto.EndOfFirstHalf: return ActionSubtype.EndOfFirstHalf;
                case DataContracts.ActionSubtypeDto.EndOfSecondHalf: return ActionSubtype.EndOfSecondHalf;
                case DataContracts.ActionSubtypeDto.Blocked2P: return ActionSubtype.Blocked2P;
                case DataContracts.ActionSubtypeDto.Blocked3P: return ActionSubtype.Blocked3P;
                case DataContracts.ActionSubtypeDto.FoulToGive: return ActionSubtype.FoulToGive;
                case DataContracts.ActionSubtypeDto.EndOfGame: return ActionSubtype.EndOfGame;
                // Reached for any numeric value cast into the enum that has no named case,
                // including 0 when no member uses it; the message carries the raw value so the
                // rejected input can be identified.
                default: throw new System.NotSupportedException($"Specified {nameof(DataContracts.ActionSubtypeDto)} value is not supported: {dto}.");
            }
        }

        /// <summary>
        /// Court areas translate strictly by name; a new area on either side needs its own case or
        /// incoming events using it are rejected.
        /// </summary>
        private static CourtArea ToModel(DataContracts.CourtAreaDto dto)
        {
            switch (dto)
            {
                case DataContracts.CourtAreaDto.TopOfKey: return CourtArea.TopOfKey;
                case DataContracts.CourtAreaDto.LeftElbow: return CourtArea.LeftElbow;
                case DataContracts.CourtAreaDto.RightElbow: return CourtArea.RightElbow;
                case DataContracts.CourtAreaDto.LeftLowPost: return CourtArea.LeftLowPost;
                case DataContracts.CourtAreaDto.RightLowPost: return CourtArea.RightLowPost;
                case DataContracts.CourtAreaDto.LeftWing: return CourtArea.LeftWing;
                case DataContracts.CourtAreaDto.RightWing: return CourtArea.RightWing;
                case DataContracts.CourtAreaDto.LeftCorner: return CourtArea.LeftCorner;
                case DataContracts.CourtAreaDto.RightCorner: return CourtArea.RightCorner;
                case DataContracts.CourtAreaDto.BelowBasket: return CourtArea.BelowBasket;
                case DataContracts.CourtAreaDto.LeftPaint: return CourtArea.LeftPaint;
                case DataContracts.CourtAreaDto.RightPaint: return CourtArea.RightPaint;
                case DataContracts.CourtAreaDto.TwoPointersFromKey: return CourtArea.TwoPointersFromKey;
                case DataContracts.CourtAreaDto.ThreePointersFromKey: return CourtArea.ThreePointersFromKey;
                // Same rejection rule as every enumeration here: unknown values raise
                // NotSupportedException instead of defaulting to a nearby area.
                default: throw new System.NotSupportedException($"Specified {nameof(DataContracts.CourtAreaDto)} value is not supported: {dto}.");
            }
        }

        /// <summary>
        /// Flags are mapped as single values in a switch, so a combined bit pattern matches no case
        /// and is rejected here.
        /// </summary>
        private static GameActionFlag ToModel(DataContracts.GameActionFlagDto dto)
        {
            switch (dto)
            {
                case DataContracts.GameActionFlagDto.Regular: return GameActionFlag.Regular;
                case DataContracts.GameActionFlagDto.Void: return GameActionFlag.Void;
                case DataContracts.GameActionFlagDto.Duplicate: return GameActionFlag.Duplicate;
                case DataContracts.GameActionFlagDto.Error: return GameActionFlag.Error;
                case DataContracts.GameActionFlagDto.OvertimeCarriedOver: return GameActionFlag.OvertimeCarriedOver;
                case DataContracts.GameActionFlagDto.Mirrored: return GameActionFlag.Mirrored;
                case DataContracts.GameActionFlagDto.ScoreOverride: return GameActionFlag.ScoreOverride;
                case DataContracts.GameActionFlagDto.KeyEvent: return GameActionFlag.KeyEvent;
                default: throw new System.NotSupportedException($"Specified {nameof(DataContracts.GameActionFlagDto)} value is not supported: {dto}.");
            }
        }

        /// <summary>
        /// Other is an ordinary named case, not a catch-all; values outside the listed reasons
        /// still fall through to the exception.
        /// </summary>
        private static MatchInterruptionReason ToModel(DataContracts.MatchInterruptionReasonDto dto)
        {
            switch (dto)
            {
                case DataContracts.MatchInterruptionReasonDto.CongestedCrowd: return MatchInterruptionReason.CongestedCrowd;
                case DataContracts.MatchInterruptionReasonDto.EmergencyConditions: return MatchInterruptionReason.EmergencyConditions;
                case DataContracts.MatchInterruptionReasonDto.LightingDifficulty: return MatchInterruptionReason.LightingDifficulty;
                case DataContracts.MatchInterruptionReasonDto.PlayersProtests: return MatchInterruptionReason.PlayersProtests;
                case DataContracts.MatchInterruptionReasonDto.Search: return MatchInterruptionReason.Search;
                case DataContracts.MatchInterruptionReasonDto.Other: return MatchInterruptionReason.Other;
                default: throw new System.NotSupportedException($"Specified {nameof(DataContracts.MatchInterruptionReasonDto)} value is not supported: {dto}.");
            }
        }

        /// <summary>
        /// Start-delay reasons are a separate, smaller set from interruption reasons, so the two
        /// mappings cannot be shared even where names coincide.
        /// </summary>
        private static MatchStartDelayReason ToModel(DataContracts.MatchStartDelayReasonDto dto)
        {
            switch (dto)
            {
                case DataContracts.MatchStartDelayReasonDto.EmergencyConditions: return MatchStartDelayReason.EmergencyConditions;
                case DataContracts.MatchStartDelayReasonDto.PlayersProtests: return MatchStartDelayReason.PlayersProtests;
                case DataContracts.MatchStartDelayReasonDto.LackOfSecurity: return MatchStartDelayReason.LackOfSecurity;
                case DataContracts.MatchStartDelayReasonDto.Other: return MatchStartDelayReason.Other;
                default: throw new System.NotSupportedException($"Specified {nameof(DataContracts.MatchStartDelayReasonDto)} value is not supported: {dto}.");
            }
        }

        /// <summary>
        /// Each official role maps one to one; the two assistant referees stay distinct values.
        /// </summary>
        private static OfficialType ToModel(DataContracts.OfficialTypeDto dto)
        {
            switch (dto)
            {
                case DataContracts.OfficialTypeDto.Referee: return OfficialType.Referee;
                case DataContracts.OfficialTypeDto.AssistantReferee1: return OfficialType.AssistantReferee1;
                case DataContracts.OfficialTypeDto.AssistantReferee2: return OfficialType.AssistantReferee2;
                case DataContracts.OfficialTypeDto.Reserve: return OfficialType.Reserve;
                case DataContracts.OfficialTypeDto.CommissionerOffice: return OfficialType.CommissionerOffice;
                case DataContracts.OfficialTypeDto.GameManager: return OfficialType.GameManager;
                case DataContracts.OfficialTypeDto.Supervisor: return OfficialType.Supervisor;
                default: throw new System.NotSupportedException($"Specified {nameof(DataContracts.OfficialTypeDto)} value is not supported: {dto}.");
            }
        }

        /// <summary>
        /// ZeroPointsScored is kept as its own status rather than being derived from a score, so it
        /// must survive translation unchanged.
        /// </summary>
        private static ScoreStatus ToModel(DataContracts.ScoreStatusDto dto)
        {
            switch (dto)
            {
                case DataContracts.ScoreStatusDto.Normal: return ScoreStatus.Normal;
                case DataContracts.ScoreStatusDto.ZeroPointsScored: return ScoreStatus.ZeroPointsScored;
                default: throw new System.NotSupportedException($"Specified {nameof(DataContracts.ScoreStatusDto)} value is not supported: {dto}.");
            }
        }

        /// <summary>
        /// Distinguishes regular from technical scoring; anything else is rejected.
        /// </summary>
        private static ScoringPoints ToModel(DataContracts.ScoringPointsDto dto)
        {
            switch (dto)
            {
                case DataContracts.ScoringPointsDto.Regular: return ScoringPoints.Regular;
                case DataContracts.ScoringPointsDto.Technical: return ScoringPoints.Technical;
                default: throw new System.NotSupportedException($"Specified {nameof(DataContracts.ScoringPointsDto)} value is not supported: {dto}.");
            }
        }

        /// <summary>
        /// Covers only the shot members of the subtype list; period-ending and other subtypes have
        /// no ShotType counterpart and throw here.
        /// </summary>
        private static ShotType ToModel(DataContracts.ShotTypeDto dto)
        {
            switch (dto)
            {
                case DataContracts.ShotTypeDto.Distance3P: return ShotType.Distance3P;
                case DataContracts.ShotTypeDto.DistanceUpTo3P: return ShotType.DistanceUpTo3P;
                case DataContracts.ShotTypeDto.Distance2P: return ShotType.Distance2P;
                case DataContracts.ShotTypeDto.DistanceUpTo2P: return ShotType.DistanceUpTo2P;
                case DataContracts.ShotTypeDto.Inside2PDistance: return ShotType.Inside2PDistance;
                case DataContracts.ShotTypeDto.Zone2P: return ShotType.Zone2P;
                case DataContracts.ShotTypeDto.NonZone2P: return ShotType.NonZone2P;
                case DataContracts.ShotTypeDto.FreeThrow: return ShotType.FreeThrow;
                case DataContracts.ShotTypeDto.NoShot: return ShotType.NoShot;
                case DataContracts.ShotTypeDto.FirstOfTwoFreeThrows: return ShotType.FirstOfTwoFreeThrows;
                case DataContracts.ShotTypeDto.SecondOfTwoFreeThrows: return ShotType.SecondOfTwoFreeThrows;
                case DataContracts.ShotTypeDto.FirstOfThreeFreeThrows: return ShotType.FirstOfThreeFreeThrows;
                case DataContracts.ShotTypeDto.SecondOfThreeFreeThrows: return ShotType.SecondOfThreeFreeThrows;
                case DataContracts.ShotTypeDto.ThirdOfThreeFreeThrows: return ShotType.ThirdOfThreeFreeThrows;
                default: throw new System.NotSupportedException($"Specified {nameof(DataContracts.ShotTypeDto)} value is not supported: {dto}.");
            }
        }

        /// <summary>
        /// Only regular and injury substitutions are accepted.
        /// </summary>
        private static SubstitutionType ToModel(DataContracts.SubstitutionTypeDto dto)
        {
            switch (dto)
            {
                case DataContracts.SubstitutionTypeDto.Regular: return SubstitutionType.Regular;
                case DataContracts.SubstitutionTypeDto.Injury: return SubstitutionType.Injury;
                default: throw new System.NotSupportedException($"Specified {nameof(DataContracts.SubstitutionTypeDto)} value is not supported: {dto}.");
            }
        }

        /// <summary>
        /// Both is a valid target alongside the two teams, so callers must not assume the result
        /// always names a single team.
        /// </summary>
        private static TeamId ToModel(DataContracts.TeamIdDto dto)
        {
            switch (dto)
            {
                case DataContracts.TeamIdDto.TeamA: return TeamId.TeamA;
                case DataContracts.TeamIdDto.TeamB: return TeamId.TeamB;
                case DataContracts.TeamIdDto.Both: return TeamId.Both;
                default: throw new System.NotSupportedException($"Specified {nameof(DataContracts.TeamIdDto)} value is not supported: {dto}.");
            }
        }

        /// <summary>
        /// Distinguishes players from coaches; other team roles are rejected.
        /// </summary>
        private static TeamMemberType ToModel(DataContracts.TeamMemberTypeDto dto)
        {
            switch (dto)
            {
                case DataContracts.TeamMemberTypeDto.Player: return TeamMemberType.Player;
                case DataContracts.TeamMemberTypeDto.Coach: return TeamMemberType.Coach;
                default: throw new System.NotSupportedException($"Specified {nameof(DataContracts.TeamMemberTypeDto)} value is not supported: {dto}.");
            }
        }

        /// <summary>
        /// The two counting styles map by name; a third style needs a new case on both sides.
        /// </summary>
        private static TimeoutCountingStyle ToModel(DataContracts.TimeoutCountingStyleDto dto)
        {
            switch (dto)
            {
                case DataContracts.TimeoutCountingStyleDto.TimeoutCounting: return TimeoutCountingStyle.TimeoutCounting;
                case DataContracts.TimeoutCountingStyleDto.TimeoutCountingTimeOut30: return TimeoutCountingStyle.TimeoutCountingTimeOut30;
                default: throw new System.NotSupportedException($"Specified {nameof(DataContracts.TimeoutCountingStyleDto)} value is not supported: {dto}.");
            }
        }

        #endregion
        #region Complex types

        // Custom-made

        private static LicenseOptions ToModel(DataContracts.LicenseOptionsDto dto)
        {
            // A missing options block stays null in the model instead of becoming an object with
            // every option false, so callers must check for null.
            if (dto == null) return null;

            // Every option is passed by its named argument, so a reordered constructor still
            // receives each flag in its matching slot; an option added to the contract is dropped
            // unless it is added here too.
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
            // Outbound direction: model locations map to their contract values by name, and an
            // unlisted value throws instead of sending a guessed position.
            switch (model)
            {
                case Location.Top: return Events.LocationDto.Top;
                case Location.Middle: return Events.LocationDto.Middle;
                case Location.Bottom: return Events.LocationDto.Bottom;
                // The message names the model enum, not the contract one, because the rejected
                // input here is the model value.
                default: throw new System.NotSupportedException($"Specified {nameof(Location)} value is not supported: {model}.");
            }
        }

        /// <summary>
        /// Only First and Second exist; any other cast value is rejected before it reaches the
        /// wire.
        /// </summary>
        private static Events.RelativeOrderDto ToDto(RelativeOrder model)
        {
            switch (model)
            {
                case RelativeOrder.First: return Events.RelativeOrderDto.First;
                case RelativeOrder.Second: return Events.RelativeOrderDto.Second;
                // Throws NotSupportedException so that an unmapped order fails the translation
                // instead of producing a default contract value.
                default: throw new System.NotSupportedException($"Specified {nameof(RelativeOrder)} value is not supported: {model}.");
            }
        }

        #endregion
    }
}
