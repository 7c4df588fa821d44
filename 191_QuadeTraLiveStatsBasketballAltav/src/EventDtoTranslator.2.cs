using System;
using QuadeTra.LiveStats.Core.Translators;
using QuadeTra.LiveStats.Domain.Events;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.Domain;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.Translators
{
    public partial class EventDtoTranslator : TwoWayTranslatorBase<Event, EventDto>
    {
        /// <summary>
        /// Copies the event's command, correlation and user ids onto the DTO. When the event has no
        /// metadata the DTO's id fields are left as they were, so a reused DTO can keep ids from an
        /// earlier event.
        /// </summary>
        private static void SetEventDtoMetadata(Event model, EventDto dto)
        {
            var eventMetadata = model.Metadata;
            // Metadata is optional on the domain event. Without this check the reads below would
            // throw NullReferenceException for events that carry none.
            if (eventMetadata != null)
            {
                dto.CommandId = eventMetadata.CommandId;
                dto.CorrelationId = eventMetadata.CorrelationId;
                dto.UserId = eventMetadata.UserId;
            }
        }

        /// <summary>
        /// Unlike the outbound direction, this always attaches a metadata object. A DTO with unset
        /// ids still yields an EventMetadata whose fields hold the DTO's defaults, so a round trip
        /// can turn missing metadata into present but empty metadata.
        /// </summary>
        private static void SetEventMetadata(EventDto dto, Event model)
        {
            model.SetMetadata(new EventMetadata(dto.CommandId, dto.CorrelationId, dto.UserId));
        }

        /// <summary>
        /// Maps each domain action subtype to the DTO member of the same name, case by case rather
        /// than by casting the numeric value. The two enums can then differ in underlying values
        /// without silently mapping to the wrong member. Adding a member to ActionSubtype without
        /// adding a case here makes translation of that value throw.
        /// </summary>
        private static ActionSubtypeDto ToDto(ActionSubtype model)
        {
            switch (model)
            {
                case ActionSubtype.Undefined:
                    return ActionSubtypeDto.Undefined;
                case ActionSubtype.Attempted:
                    return ActionSubtypeDto.Attempted;
                case ActionSubtype.Made:
                    return ActionSubtypeDto.Made;
                case ActionSubtype.Missed:
                    return ActionSubtypeDto.Missed;
                case ActionSubtype.Blocked:
                    return ActionSubtypeDto.Blocked;
                case ActionSubtype.Airballed:
                    return ActionSubtypeDto.Airballed;
                case ActionSubtype.Completed:
                    return ActionSubtypeDto.Completed;
                case ActionSubtype.Incomplete:
                    return ActionSubtypeDto.Incomplete;
                case ActionSubtype.OutOfBounds:
                    return ActionSubtypeDto.OutOfBounds;
                case ActionSubtype.Gained:
                    return ActionSubtypeDto.Gained;
                case ActionSubtype.Lost:
                    return ActionSubtypeDto.Lost;
                case ActionSubtype.Suffered:
                    return ActionSubtypeDto.Suffered;
                case ActionSubtype.Team:
                    return ActionSubtypeDto.Team;
                case ActionSubtype.Personal:
                    return ActionSubtypeDto.Personal;
                case ActionSubtype.Technical:
                    return ActionSubtypeDto.Technical;
                case ActionSubtype.Offensive:
                    return ActionSubtypeDto.Offensive;
                case ActionSubtype.Travel:
                    return ActionSubtypeDto.Travel;
                case ActionSubtype.Backcourt:
                    return ActionSubtypeDto.Backcourt;
                case ActionSubtype.DoubleDribble:
                    return ActionSubtypeDto.DoubleDribble;
                case ActionSubtype.TwentyFourSecond:
                    return ActionSubtypeDto.TwentyFourSecond;
                case ActionSubtype.Carrying:
                    return ActionSubtypeDto.Carrying;
                case ActionSubtype.Screen:
                    return ActionSubtypeDto.Screen;
                case ActionSubtype.Illegal:
                    return ActionSubtypeDto.Illegal;
                case ActionSubtype.Substitution:
                    return ActionSubtypeDto.Substitution;
                case ActionSubtype.Ejection:
                    return ActionSubtypeDto.Ejection;
                case ActionSubtype.Resign:
                    return ActionSubtypeDto.Resign;
                case ActionSubtype.Dismissal:
                    return ActionSubtypeDto.Dismissal;
                case ActionSubtype.Charge:
                    return ActionSubtypeDto.Charge;
                case ActionSubtype.LooseBall:
                    return ActionSubtypeDto.LooseBall;
                case ActionSubtype.MissedOpportunity:
                    return ActionSubtypeDto.MissedOpportunity;
                case ActionSubtype.NumberOfThrows:
                    return ActionSubtypeDto.NumberOfThrows;
                case ActionSubtype.OutOfTurn:
                    return ActionSubtypeDto.OutOfTurn;
                case ActionSubtype.Successful:
                    return ActionSubtypeDto.Successful;
                case ActionSubtype.Failed:
                    return ActionSubtypeDto.Failed;
                case ActionSubtype.Unsportsmanlike:
                    return ActionSubtypeDto.Unsportsmanlike;
                case ActionSubtype.WithWarning:
                    return ActionSubtypeDto.WithWarning;
                case ActionSubtype.WithoutWarning:
                    return ActionSubtypeDto.WithoutWarning;
                case ActionSubtype.Ejected:
                    return ActionSubtypeDto.Ejected;
                case ActionSubtype.BenchTechnical:
                    return ActionSubtypeDto.BenchTechnical;
                case ActionSubtype.BenchUnsportsmanlike:
                    return ActionSubtypeDto.BenchUnsportsmanlike;
                case ActionSubtype.BloodIssue:
                    return ActionSubtypeDto.BloodIssue;
                case ActionSubtype.Expulsion:
                    return ActionSubtypeDto.Expulsion;
                case ActionSubtype.Flagrant:
                    return ActionSubtypeDto.Flagrant;
                case ActionSubtype.Injury:
                    return ActionSubtypeDto.Injury;
                case ActionSubtype.NotSupportingTheWinningEffortOfATeammate:
                    return ActionSubtypeDto.NotSupportingTheWinningEffortOfATeammate;
                case ActionSubtype.WithPlay:
                    return ActionSubtypeDto.WithPlay;
                case ActionSubtype.WithoutPlay:
                    return ActionSubtypeDto.WithoutPlay;
            }

            // Reached for any value without a case, including undefined numeric values cast into
            // the enum. Events are rejected rather than sent with a guessed subtype.
            throw new NotSupportedException($"Specified {nameof(ActionSubtype)} value is not supported: {model}.");
        }

        /// <summary>
        /// Name-for-name mapping of court areas. Unknown is an explicit case, so only values
        /// outside the listed members reach the exception.
        /// </summary>
        private static CourtAreaDto ToDto(CourtArea model)
        {
            switch (model)
            {
                case CourtArea.Unknown:
                    return CourtAreaDto.Unknown;
                case CourtArea.Located:
                    return CourtAreaDto.Located;
                case CourtArea.FrontCourt:
                    return CourtAreaDto.FrontCourt;
                case CourtArea.Inbounds:
                    return CourtAreaDto.Inbounds;
                case CourtArea.RightCorner:
                    return CourtAreaDto.RightCorner;
                case CourtArea.LeftCorner:
                    return CourtAreaDto.LeftCorner;
                case CourtArea.Paint:
                    return CourtAreaDto.Paint;
                case CourtArea.RightWing:
                    return CourtAreaDto.RightWing;
                case CourtArea.LeftWing:
                    return CourtAreaDto.LeftWing;
                case CourtArea.RightTop:
                    return CourtAreaDto.RightTop;
                case CourtArea.LeftTop:
                    return CourtAreaDto.LeftTop;
                case CourtArea.Top:
                    return CourtAreaDto.Top;
                case CourtArea.Timeout:
                    return CourtAreaDto.Timeout;
                case CourtArea.OutOfBounds:
                    return CourtAreaDto.OutOfBounds;
            }

            // Any court area with no case here, including a newly added member, makes the whole
            // event translation fail.
            throw new NotSupportedException($"Specified {nameof(CourtArea)} value is not supported: {model}.");
        }

        /// <summary>
        /// Maps the flag values one at a time with exact-match cases. A value that combines several
        /// flags matches no case and throws, even if each part is supported, so only single flag
        /// values translate.
        /// </summary>
        private static GameActionFlagDto ToDto(GameActionFlag model)
        {
            switch (model)
            {
                case GameActionFlag.None:
                    return GameActionFlagDto.None;
                case GameActionFlag.Scoring:
                    return GameActionFlagDto.Scoring;
                case GameActionFlag.NonScoring:
                    return GameActionFlagDto.NonScoring;
                case GameActionFlag.HalftimeScore:
                    return GameActionFlagDto.HalftimeScore;
                case GameActionFlag.PreventScoreReset:
                    return GameActionFlagDto.PreventScoreReset;
                case GameActionFlag.TeamScoringAttributed:
                    return GameActionFlagDto.TeamScoringAttributed;
                case GameActionFlag.TeamScoringNotAttributed:
                    return GameActionFlagDto.TeamScoringNotAttributed;
                case GameActionFlag.Retroactive:
                    return GameActionFlagDto.Retroactive;
            }

            // Also reached by combined flag values, because the switch compares the whole value.
            throw new NotSupportedException($"Specified {nameof(GameActionFlag)} value is not supported: {model}.");
        }

        /// <summary>
        /// Name-for-name mapping of interruption reasons. Other is a regular case, not a fallback,
        /// so unlisted values still throw.
        /// </summary>
        private static MatchInterruptionReasonDto ToDto(MatchInterruptionReason model)
        {
            switch (model)
            {
                case MatchInterruptionReason.Other:
                    return MatchInterruptionReasonDto.Other;
                case MatchInterruptionReason.CleaningTheSurface:
                    return MatchInterruptionReasonDto.CleaningTheSurface;
                case MatchInterruptionReason.Administration:
                    return MatchInterruptionReasonDto.Administration;
                case MatchInterruptionReason.BrokenBackboard:
                    return MatchInterruptionReasonDto.BrokenBackboard;
                case MatchInterruptionReason.ProblemWithTheSupportSystem:
                    return MatchInterruptionReasonDto.ProblemWithTheSupportSystem;
                case MatchInterruptionReason.ProblemWithLighting:
                    return MatchInterruptionReasonDto.ProblemWithLighting;
            }

            throw new NotSupportedException($"Specified {nameof(MatchInterruptionReason)} value is not supported: {model}.");
        }

        /// <summary>
        /// Name-for-name mapping of start delay reasons. As with interruptions, Other does not
        /// catch unlisted values.
        /// </summary>
        private static MatchStartDelayReasonDto ToDto(MatchStartDelayReason model)
        {
            switch (model)
            {
                case MatchStartDelayReason.Other:
                    return MatchStartDelayReasonDto.Other;
                case MatchStartDelayReason.TeamNotPresent:
                    return MatchStartDelayReasonDto.TeamNotPresent;
                case MatchStartDelayReason.Administration:
                    return MatchStartDelayReasonDto.Administration;
                case MatchStartDelayReason.ProtestBySpectators:
                    return MatchStartDelayReasonDto.ProtestBySpectators;
            }

            throw new NotSupportedException($"Specified {nameof(MatchStartDelayReason)} value is not supported: {model}.");
        }

        /// <summary>
        /// Name-for-name mapping of official kinds. AssistantCoach and AssistantCoach2 are separate
        /// members and must stay separate cases.
        /// </summary>
        private static OfficialTypeDto ToDto(OfficialType model)
        {
            switch (model)
            {
                case OfficialType.Official:
                    return OfficialTypeDto.Official;
                case OfficialType.ScoreKeeper:
                    return OfficialTypeDto.ScoreKeeper;
                case OfficialType.AssistantScoreKeeper:
                    return OfficialTypeDto.AssistantScoreKeeper;
                case OfficialType.AssistantCoach:
                    return OfficialTypeDto.AssistantCoach;
                case OfficialType.AssistantCoach2:
                    return OfficialTypeDto.AssistantCoach2;
                case OfficialType.Scorer:
                    return OfficialTypeDto.Scorer;
                case OfficialType.Timer:
                    return OfficialTypeDto.Timer;
            }

            throw new NotSupportedException($"Specified {nameof(OfficialType)} value is not supported: {model}.");
        }

        /// <summary>
        /// Only Made and NotMade are accepted. Any other value, including the enum's default if
        /// that is neither, throws.
        /// </summary>
        private static ScoreStatusDto ToDto(ScoreStatus model)
        {
            switch (model)
            {
                case ScoreStatus.Made:
                    return ScoreStatusDto.Made;
                case ScoreStatus.NotMade:
                    return ScoreStatusDto.NotMade;
            }

            throw new NotSupportedException($"Specified {nameof(ScoreStatus)} value is not supported: {model}.");
        }

        /// <summary>
        /// Only One and Two are accepted. Any other ScoringPoints value makes translation throw
        /// rather than pass through a point count.
        /// </summary>
        private static ScoringPointsDto ToDto(ScoringPoints model)
        {
            switch (model)
            {
                case ScoringPoints.One:
                    return ScoringPointsDto.One;
                case ScoringPoints.Two:
                    return ScoringPointsDto.Two;
            }

            throw new NotSupportedException($"Specified {nameof(ScoringPoints)} value is not supported: {model}.");
        }

        /// <summary>
        /// Name-for-name mapping of shot kinds. Unknown is an explicit case, and any unlisted
        /// member throws.
        /// </summary>
        private static ShotTypeDto ToDto(ShotType model)
        {
            switch (model)
            {
                case ShotType.Unknown:
                    return ShotTypeDto.Unknown;
                case ShotType.Jumper:
                    return ShotTypeDto.Jumper;
                case ShotType.Layup:
                    return ShotTypeDto.Layup;
                case ShotType.HookShot:
                    return ShotTypeDto.HookShot;
                case ShotType.FadeawayShot:
                    return ShotTypeDto.FadeawayShot;
                case ShotType.BankShot:
                    return ShotTypeDto.BankShot;
                case ShotType.Alley:
                    return ShotTypeDto.Alley;
                case ShotType.JumpHook:
                    return ShotTypeDto.JumpHook;
                case ShotType.TipIn:
                    return ShotTypeDto.TipIn;
                case ShotType.FlipHook:
                    return ShotTypeDto.FlipHook;
                case ShotType.Hook:
                    return ShotTypeDto.Hook;
                case ShotType.Dunk:
                    return ShotTypeDto.Dunk;
                case ShotType.AlleyHook:
                    return ShotTypeDto.AlleyHook;
                case ShotType.FloaterShot:
                    return ShotTypeDto.FloaterShot;
            }

            throw new NotSupportedException($"Specified {nameof(ShotType)} value is not supported: {model}.");
        }

        /// <summary>
        /// Only PlayerBench and CoachSubstitution are accepted. Every other value throws.
        /// </summary>
        private static SubstitutionTypeDto ToDto(SubstitutionType model)
        {
            switch (model)
            {
                case SubstitutionType.PlayerBench:
                    return SubstitutionTypeDto.PlayerBench;
                case SubstitutionType.CoachSubstitution:
                    return SubstitutionTypeDto.CoachSubstitution;
            }

            throw new NotSupportedException($"Specified {nameof(SubstitutionType)} value is not supported: {model}.");
        }

        /// <summary>
        /// None is a valid result alongside A and B, so events not tied to a team still translate.
        /// Values outside these three throw.
        /// </summary>
        private static TeamIdDto ToDto(TeamId model)
        {
            switch (model)
            {
                case TeamId.None:
                    return TeamIdDto.None;
                case TeamId.A:
                    return TeamIdDto.A;
                case TeamId.B:
                    return TeamIdDto.B;
            }

            throw new NotSupportedException($"Specified {nameof(TeamId)} value is not supported: {model}.");
        }

        /// <summary>
        /// Only Player and Coach are accepted. Any other member kind throws.
        /// </summary>
        private static TeamMemberTypeDto ToDto(TeamMemberType model)
        {
            switch (model)
            {
                case TeamMemberType.Player:
                    return TeamMemberTypeDto.Player;
                case TeamMemberType.Coach:
                    return TeamMemberTypeDto.Coach;
            }

            throw new NotSupportedException($"Specified {nameof(TeamMemberType)} value is not supported: {model}.");
        }

        /// <summary>
        /// Only the two listed counting styles are accepted. Any other value throws.
        /// </summary>
        private static TimeoutCountingStyleDto ToDto(TimeoutCountingStyle model)
        {
            switch (model)
            {
                case TimeoutCountingStyle.Altavel:
                    return TimeoutCountingStyleDto.Altavel;
                case TimeoutCountingStyle.Meltania:
                    return TimeoutCountingStyleDto.Meltania;
            }

            throw new NotSupportedException($"Specified {nameof(TimeoutCountingStyle)} value is not supported: {model}.");
        }

        /// <summary>
        /// Copies every licence option field one to one. A null input gives a null DTO instead of a
        /// DTO with defaults, so callers can tell absent options from options that are all false. A
        /// field added to LicenseOptions and left out of this initializer keeps its DTO default
        /// without any error.
        /// </summary>
        private static LicenseOptionsDto ToDto(LicenseOptions model)
        {
            // Unlike the enum mappings, a missing value here does not throw.
            if (model == null)
                return null;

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
