using System;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Domain;
using QuadeTra.LiveStats.Core.Translators;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Domain.Events;
using Event = QuadeTra.LiveStats.Domain.Events.Event;
namespace QuadeTra.LiveStats.Basketball.Translators
{
    public partial class EventDtoTranslator : TwoWayTranslatorBase<Event, EventDto>
    {
        #region Model to DTO
        /// <summary>
        /// This is the model-to-DTO direction. Only the types that need it are converted outward
        /// here; the remaining conversions in this file run from DTO to model.
        /// </summary>
        private static TeamMemberTypeDto ToDto(TeamMemberType model)
        {
            // Mapping is by member name, so the numeric values of TeamMemberType and
            // TeamMemberTypeDto do not need to line up. Any value outside Player and Official
            // throws.
            switch (model)
            {
                case TeamMemberType.Player:
                    return TeamMemberTypeDto.Player;
                case TeamMemberType.Official:
                    return TeamMemberTypeDto.Official;
                default:
                    // The message names the enum type and the offending value. For example, an
                    // out-of-range value of 7 produces "Specified TeamMemberType value is not
                    // supported: 7."
                    throw new NotSupportedException(string.Format("Specified {0} value is not supported: {1}.", nameof(TeamMemberType), model));
            }
        }
        private static TimeoutCountingStyleDto ToDto(TimeoutCountingStyle model)
        {
            // None is a real member with its own case, not a fallback. Only values outside the
            // three named styles reach the default branch and throw.
            switch (model)
            {
                case TimeoutCountingStyle.Library:
                    return TimeoutCountingStyleDto.Library;
                case TimeoutCountingStyle.Description:
                    return TimeoutCountingStyleDto.Description;
                case TimeoutCountingStyle.None:
                    return TimeoutCountingStyleDto.None;
                default:
                    throw new NotSupportedException(string.Format("Specified {0} value is not supported: {1}.", nameof(TimeoutCountingStyle), model));
            }
        }
        private static LicenseOptionsDto ToDto(LicenseOptions model)
        {
            // A null options object passes through as null rather than becoming an options DTO
            // with every flag at its default, so the receiver can tell "no options sent" apart
            // from "all options off".
            if (model == null) return null;
            // Each flag is copied by name, one assignment per property. A flag added to
            // LicenseOptions and LicenseOptionsDto is not carried across until a line is added
            // here; it silently keeps the DTO default instead.
            return new LicenseOptionsDto
            {
                AllowChangeRulesets = model.AllowChangeRulesets,
                TurnoverLocationRequired = model.TurnoverLocationRequired,
                FoulLocationRequired = model.FoulLocationRequired,
                ApplyAutoTeamReboundsForFreeThrows = model.ApplyAutoTeamReboundsForFreeThrows,
                ApplyAutoDeadReboundsForFreeThrows = model.ApplyAutoDeadReboundsForFreeThrows,
                ApplyAutoReboundsForFreeThrows = model.ApplyAutoReboundsForFreeThrows,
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
        #endregion
        #region DTO to Model
        /// <summary>
        /// This covers shot kinds, fouls, violations, jump ball and rebound markers in one enum.
        /// Member names are reproduced exactly as the two enums spell them, so a rename on either
        /// side must be made on both and here.
        /// </summary>
        private static ActionSubtype ToModel(ActionSubtypeDto dto)
        {
            // Each value is mapped explicitly by name, not by casting the underlying integer. The
            // two enums may therefore order or number their members differently without breaking,
            // but every new DTO member needs its own case here or it will throw.
            switch (dto)
            {
                case ActionSubtypeDto.JumpShot:
                    return ActionSubtype.JumpShot;
                case ActionSubtypeDto.LayUp:
                    return ActionSubtype.LayUp;
                case ActionSubtypeDto.DunkShot:
                    return ActionSubtype.DunkShot;
                case ActionSubtypeDto.BankShot:
                    return ActionSubtype.BankShot;
                case ActionSubtypeDto.FadeAwayShot:
                    return ActionSubtype.FadeAwayShot;
                case ActionSubtypeDto.Hook:
                    return ActionSubtype.Hook;
                case ActionSubtypeDto.TipIn:
                    return ActionSubtype.TipIn;
                case ActionSubtypeDto.Driving:
                    return ActionSubtype.Driving;
                case ActionSubtypeDto.PullUp:
                    return ActionSubtype.PullUp;
                case ActionSubtypeDto.MidRange:
                    return ActionSubtype.MidRange;
                case ActionSubtypeDto.ReverseLayUp:
                    return ActionSubtype.ReverseLayUp;
                case ActionSubtypeDto.AlleyOopLayUp:
                    return ActionSubtype.AlleyOopLayUp;
                case ActionSubtypeDto.ReverseDunk:
                    return ActionSubtype.ReverseDunk;
                case ActionSubtypeDto.TreyShot:
                    return ActionSubtype.TreyShot;
                case ActionSubtypeDto.OneFree:
                    return ActionSubtype.OneFree;
                case ActionSubtypeDto.Tieup:
                    return ActionSubtype.Tieup;
                case ActionSubtypeDto.FlagrantOne:
                    return ActionSubtype.FlagrantOne;
                case ActionSubtypeDto.Charge:
                    return ActionSubtype.Charge;
                case ActionSubtypeDto.DoubleFoul:
                    return ActionSubtype.DoubleFoul;
                case ActionSubtypeDto.Turnover:
                    return ActionSubtype.Turnover;
                case ActionSubtypeDto.Traveling:
                    return ActionSubtype.Traveling;
                case ActionSubtypeDto.OutOfBounds:
                    return ActionSubtype.OutOfBounds;
                case ActionSubtypeDto.DoubleDribble:
                    return ActionSubtype.DoubleDribble;
                case ActionSubtypeDto.BackcourtViolation:
                    return ActionSubtype.BackcourtViolation;
                case ActionSubtypeDto.TwentyFourSecond:
                    return ActionSubtype.TwentyFourSecond;
                case ActionSubtypeDto.EightSecond:
                    return ActionSubtype.EightSecond;
                case ActionSubtypeDto.FiveSecond:
                    return ActionSubtype.FiveSecond;
                case ActionSubtypeDto.RuleOfFour:
                    return ActionSubtype.RuleOfFour;
                case ActionSubtypeDto.PhysicalViolation:
                    return ActionSubtype.PhysicalViolation;
                case ActionSubtypeDto.HomeTeamUniform:
                    return ActionSubtype.HomeTeamUniform;
                case ActionSubtypeDto.ReverseAlleyOopDunk:
                    return ActionSubtype.ReverseAlleyOopDunk;
                case ActionSubtypeDto.CornerThree:
                    return ActionSubtype.CornerThree;
                case ActionSubtypeDto.AlleyOopDunk:
                    return ActionSubtype.AlleyOopDunk;
                case ActionSubtypeDto.PassOut:
                    return ActionSubtype.PassOut;
                case ActionSubtypeDto.Elbow:
                    return ActionSubtype.Elbow;
                case ActionSubtypeDto.Paint:
                    return ActionSubtype.Paint;
                case ActionSubtypeDto.FlagrantTwo:
                    return ActionSubtype.FlagrantTwo;
                case ActionSubtypeDto.AttemtedBlock:
                    return ActionSubtype.AttemtedBlock;
                case ActionSubtypeDto.DelayOfGame:
                    return ActionSubtype.DelayOfGame;
                case ActionSubtypeDto.GoaltendingTwo:
                    return ActionSubtype.GoaltendingTwo;
                case ActionSubtypeDto.GoaltendingOne:
                    return ActionSubtype.GoaltendingOne;
                case ActionSubtypeDto.Illegal:
                    return ActionSubtype.Illegal;
                case ActionSubtypeDto.Touch:
                    return ActionSubtype.Touch;
                case ActionSubtypeDto.ThrowIn:
                    return ActionSubtype.ThrowIn;
                case ActionSubtypeDto.BenchFoul:
                    return ActionSubtype.BenchFoul;
                case ActionSubtypeDto.AwayTeamUniform:
                    return ActionSubtype.AwayTeamUniform;
                case ActionSubtypeDto.InboundsFoul:
                    return ActionSubtype.InboundsFoul;
                case ActionSubtypeDto.Elbows:
                    return ActionSubtype.Elbows;
                case ActionSubtypeDto.Illegalscreen:
                    return ActionSubtype.Illegalscreen;
                case ActionSubtypeDto.Undetermined:
                    return ActionSubtype.Undetermined;
                case ActionSubtypeDto.OffensiveCharge:
                    return ActionSubtype.OffensiveCharge;
                case ActionSubtypeDto.OffensiveFoul:
                    return ActionSubtype.OffensiveFoul;
                case ActionSubtypeDto.DefensiveFoul:
                    return ActionSubtype.DefensiveFoul;
                case ActionSubtypeDto.PersonalFoul:
                    return ActionSubtype.PersonalFoul;
                case ActionSubtypeDto.Illegalcontact:
                    return ActionSubtype.Illegalcontact;
                case ActionSubtypeDto.LooseBall:
                    return ActionSubtype.LooseBall;
                case ActionSubtypeDto.RebStart:
                    return ActionSubtype.RebStart;
                case ActionSubtypeDto.RebEnd:
                    return ActionSubtype.RebEnd;
                case ActionSubtypeDto.JumpBallGained:
                    return ActionSubtype.JumpBallGained;
                case ActionSubtypeDto.JumpBallLost:
                    return ActionSubtype.JumpBallLost;
                case ActionSubtypeDto.Blocked:
                    return ActionSubtype.Blocked;
                case ActionSubtypeDto.SteelTechnical:
                    return ActionSubtype.SteelTechnical;
                case ActionSubtypeDto.Undercutting:
                    return ActionSubtype.Undercutting;
                case ActionSubtypeDto.MutualTechnical:
                    return ActionSubtype.MutualTechnical;
                case ActionSubtypeDto.Elam:
                    return ActionSubtype.Elam;
                case ActionSubtypeDto.ThroatSlash:
                    return ActionSubtype.ThroatSlash;
                // The auto/manual rebound and make/miss variants, for field goals and free throws,
                // are separate members that are never merged. Each of the eight pairs maps one to
                // one.
                case ActionSubtypeDto.AutoReboundedMake:
                    return ActionSubtype.AutoReboundedMake;
                case ActionSubtypeDto.AutoReboundedMiss:
                    return ActionSubtype.AutoReboundedMiss;
                case ActionSubtypeDto.ManualReboundedMake:
                    return ActionSubtype.ManualReboundedMake;
                case ActionSubtypeDto.ManualReboundedMiss:
                    return ActionSubtype.ManualReboundedMiss;
                case ActionSubtypeDto.AutoReboundedFtMake:
                    return ActionSubtype.AutoReboundedFtMake;
                case ActionSubtypeDto.AutoReboundedFtMiss:
                    return ActionSubtype.AutoReboundedFtMiss;
                case ActionSubtypeDto.ManualReboundedFtMake:
                    return ActionSubtype.ManualReboundedFtMake;
                case ActionSubtypeDto.ManualReboundedFtMiss:
                    return ActionSubtype.ManualReboundedFtMiss;
                // This also catches integers cast to ActionSubtypeDto that name no member, so
                // malformed input fails loudly here instead of becoming a wrong subtype in the
                // model.
                default:
                    throw new NotSupportedException(string.Format("Specified {0} value is not supported: {1}.", nameof(ActionSubtypeDto), dto));
            }
        }
        /// <summary>
        /// Throwing NotSupportedException for unknown input is consistent across every converter in
        /// this class, so callers can catch a single exception type for any unmapped enum value.
        /// </summary>
        private static CourtArea ToModel(CourtAreaDto dto)
        {
            // Court areas map one to one by name. An area added to the DTO without a case here
            // throws on the first event that uses it.
            switch (dto)
            {
                case CourtAreaDto.FreeThrow:
                    return CourtArea.FreeThrow;
                case CourtAreaDto.RightElbowMid:
                    return CourtArea.RightElbowMid;
                case CourtAreaDto.RightElbowThree:
                    return CourtArea.RightElbowThree;
                case CourtAreaDto.MidRight:
                    return CourtArea.MidRight;
                case CourtAreaDto.LongRight:
                    return CourtArea.LongRight;
                case CourtAreaDto.RightCorner:
                    return CourtArea.RightCorner;
                case CourtAreaDto.RightBaseline:
                    return CourtArea.RightBaseline;
                case CourtAreaDto.Center:
                    return CourtArea.Center;
                case CourtAreaDto.MidLeft:
                    return CourtArea.MidLeft;
                case CourtAreaDto.LeftElbowMid:
                    return CourtArea.LeftElbowMid;
                case CourtAreaDto.LeftElbowThree:
                    return CourtArea.LeftElbowThree;
                case CourtAreaDto.LongLeft:
                    return CourtArea.LongLeft;
                case CourtAreaDto.LeftCorner:
                    return CourtArea.LeftCorner;
                case CourtAreaDto.LeftBaseline:
                    return CourtArea.LeftBaseline;
                default:
                    throw new NotSupportedException(string.Format("Specified {0} value is not supported: {1}.", nameof(CourtAreaDto), dto));
            }
        }
        private static GameActionFlag ToModel(GameActionFlagDto dto)
        {
            // Pause flags and their continuation counterparts are distinct members. Each keeps its
            // own identity through translation, so a continuation is never folded back into the
            // pause that started it.
            switch (dto)
            {
                case GameActionFlagDto.Continuation:
                    return GameActionFlag.Continuation;
                case GameActionFlagDto.GameStart:
                    return GameActionFlag.GameStart;
                case GameActionFlagDto.PeriodStart:
                    return GameActionFlag.PeriodStart;
                case GameActionFlagDto.PeriodEnd:
                    return GameActionFlag.PeriodEnd;
                case GameActionFlagDto.GameEnd:
                    return GameActionFlag.GameEnd;
                case GameActionFlagDto.SixtySecondPause:
                    return GameActionFlag.SixtySecondPause;
                case GameActionFlagDto.SixtySecondPauseContinuation:
                    return GameActionFlag.SixtySecondPauseContinuation;
                case GameActionFlagDto.TenSecondPause:
                    return GameActionFlag.TenSecondPause;
                case GameActionFlagDto.TenSecondPauseContinuation:
                    return GameActionFlag.TenSecondPauseContinuation;
                default:
                    throw new NotSupportedException(string.Format("Specified {0} value is not supported: {1}.", nameof(GameActionFlagDto), dto));
            }
        }
        private static MatchInterruptionReason ToModel(MatchInterruptionReasonDto dto)
        {
            // Unspecified is an accepted reason with its own case. The default branch is reached
            // only by values that match no member.
            switch (dto)
            {
                case MatchInterruptionReasonDto.Unspecified:
                    return MatchInterruptionReason.Unspecified;
                case MatchInterruptionReasonDto.Protest:
                    return MatchInterruptionReason.Protest;
                case MatchInterruptionReasonDto.Injury:
                    return MatchInterruptionReason.Injury;
                case MatchInterruptionReasonDto.LocalEmergency:
                    return MatchInterruptionReason.LocalEmergency;
                case MatchInterruptionReasonDto.Riot:
                    return MatchInterruptionReason.Riot;
                case MatchInterruptionReasonDto.Etr:
                    return MatchInterruptionReason.Etr;
                case MatchInterruptionReasonDto.ExcessiveNoise:
                    return MatchInterruptionReason.ExcessiveNoise;
                default:
                    throw new NotSupportedException(string.Format("Specified {0} value is not supported: {1}.", nameof(MatchInterruptionReasonDto), dto));
            }
        }
        private static MatchStartDelayReason ToModel(MatchStartDelayReasonDto dto)
        {
            // Delay reasons follow the same rule as interruption reasons: Unspecified maps
            // through, and anything not listed throws.
            switch (dto)
            {
                case MatchStartDelayReasonDto.Unspecified:
                    return MatchStartDelayReason.Unspecified;
                case MatchStartDelayReasonDto.DelayOfGame:
                    return MatchStartDelayReason.DelayOfGame;
                case MatchStartDelayReasonDto.PreviousGameOvertime:
                    return MatchStartDelayReason.PreviousGameOvertime;
                case MatchStartDelayReasonDto.Approval:
                    return MatchStartDelayReason.Approval;
                case MatchStartDelayReasonDto.ExcessiveNoise:
                    return MatchStartDelayReason.ExcessiveNoise;
                case MatchStartDelayReasonDto.DeepReview:
                    return MatchStartDelayReason.DeepReview;
                case MatchStartDelayReasonDto.AwaitingScheduledReview:
                    return MatchStartDelayReason.AwaitingScheduledReview;
                case MatchStartDelayReasonDto.ApprovingOutcomeOfReview:
                    return MatchStartDelayReason.ApprovingOutcomeOfReview;
                case MatchStartDelayReasonDto.DeepReviewRipples:
                    return MatchStartDelayReason.DeepReviewRipples;
                default:
                    throw new NotSupportedException(string.Format("Specified {0} value is not supported: {1}.", nameof(MatchStartDelayReasonDto), dto));
            }
        }
        private static OfficialType ToModel(OfficialTypeDto dto)
        {
            // The DTO's Official role maps to OfficialType.Official. That is separate from
            // TeamMemberType.Official, which is translated by the team-member method above.
            switch (dto)
            {
                case OfficialTypeDto.HeadCoach:
                    return OfficialType.HeadCoach;
                case OfficialTypeDto.HeadCoachAssistant:
                    return OfficialType.HeadCoachAssistant;
                case OfficialTypeDto.Official:
                    return OfficialType.Official;
                case OfficialTypeDto.ReplayAssistant:
                    return OfficialType.ReplayAssistant;
                case OfficialTypeDto.Statistician:
                    return OfficialType.Statistician;
                case OfficialTypeDto.Trainer:
                    return OfficialType.Trainer;
                case OfficialTypeDto.PressRepresentative:
                    return OfficialType.PressRepresentative;
                default:
                    throw new NotSupportedException(string.Format("Specified {0} value is not supported: {1}.", nameof(OfficialTypeDto), dto));
            }
        }
        /// <summary>
        /// Outcome values must be one of the two listed members; nothing is inferred from other
        /// event data here.
        /// </summary>
        private static ScoreStatus ToModel(ScoreStatusDto dto)
        {
            switch (dto)
            {
                // Only two outcomes are accepted. An unset or out-of-range status value throws
                // rather than being read as a miss.
                case ScoreStatusDto.Made:
                    return ScoreStatus.Made;
                case ScoreStatusDto.Missed:
                    return ScoreStatus.Missed;
                default:
                    throw new NotSupportedException(string.Format("Specified {0} value is not supported: {1}.", nameof(ScoreStatusDto), dto));
            }
        }
        /// <summary>
        /// Point values arrive as enum members rather than numbers. The result is the matching
        /// model member, not an integer count of points.
        /// </summary>
        private static ScoringPoints ToModel(ScoringPointsDto dto)
        {
            switch (dto)
            {
                // Only two- and three-point values are mapped. Any other ScoringPointsDto value,
                // including one meant for a single-point free throw, reaches the default branch
                // and throws, so the caller must not route free-throw points through this method.
                case ScoringPointsDto.Two:
                    return ScoringPoints.Two;
                case ScoringPointsDto.Three:
                    return ScoringPoints.Three;
                default:
                    throw new NotSupportedException(string.Format("Specified {0} value is not supported: {1}.", nameof(ScoringPointsDto), dto));
            }
        }
        #endregion
    }
}
