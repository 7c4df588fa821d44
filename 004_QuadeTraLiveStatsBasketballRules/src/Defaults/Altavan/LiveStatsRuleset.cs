using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Rulesets.Models;
using QuadeTra.LiveStats.Basketball.Rulesets.Models.Actions;
using QuadeTra.LiveStats.Basketball.Rulesets.Models.Games;
using QuadeTra.LiveStats.Basketball.Rulesets.Models.Reports;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Challenges;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Fouls;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.FreeThrows;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Shots;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Timeouts;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Turnovers;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Flags;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Games;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Reports;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Reports.Scoresheet;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Scoreboards;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Setups;
using static QuadeTra.LiveStats.Basketball.Rulesets.Defaults.Altavan.Configurations;

namespace QuadeTra.LiveStats.Basketball.Rulesets.Defaults.Altavan
{
    /// <summary>
    /// LiveStats basketball default game rules
    /// </summary>
    [ExcludeFromCodeCoverage]
    [DataContract]
    public sealed record LiveStatsRuleset : IGameRuleset
    {
        /// <inheritdoc />
        [DataMember]
        public GameRules Game { get; init; } = new()
        {
            NumberOfPeriods = Rules.NumberOfPeriods,
            PeriodLengthInSeconds = Rules.PeriodLengthInSeconds,
            OverTimePeriodLengthInSeconds = Rules.OverTimePeriodLengthInSeconds,
            ShotClockLengthInSeconds = Rules.ShotClockLengthInSeconds,
            BreakHalfLengthInSeconds = Rules.BreakHalfLengthInSeconds,
            BreakPeriodLengthInSeconds = Rules.BreakPeriodLengthInSeconds,
            PossessionHandling = PossessionHandling.Fiba,
            IsWrongBasketAllowed = true,
            IsDeadBallAfterJumpBallTeamRebound = true,
            IsDeadBallReboundAfterShotClockViolation = true,
            IsDeadBallReboundEnabled = true,
            IsNoReboundEnabled = false,
            AreReboundsEnabled = true,
            RegisterOffensiveReboundForShotClockViolation = true,
            JumpBallSituationReasons =
            [
                JumpBallSituationReason.BlockTieUp,
                JumpBallSituationReason.ContestedRebound,
                JumpBallSituationReason.OutOfBoundsRebound,
                JumpBallSituationReason.LodgedBall,
                JumpBallSituationReason.HeldBall,
                JumpBallSituationReason.OutOfBoundsLooseBall,
            ],
            JumpBallSituationReasonsTurnoverWithSteal =
            [
                JumpBallSituationReason.HeldBall, JumpBallSituationReason.OutOfBoundsLooseBall,
            ],
            AddPeriodStartForFirstRegularPeriod = false,
            JumpBallStartsGame = true,
            JumpBallStartsOvertimePeriods = true,
            JumpBallTurnoverType = JumpBallTurnoverType.LostBall,
            Configuration = GameConfiguration(),
            IsShootingDirectionEnabled = true,
            IsShootingDirectionAtHalftimeUpdateEnabled = true,
            IsTeamBenchLocationEnabled = true,
            IsGameTimeRequired = true,
            ActionsWithGameTimeAutomaticOrderingEnabled = true,
            IsBallPossessionEnabled = true,
        };

        /// <inheritdoc />
        [DataMember]
        public TimeoutRules Timeout { get; init; } = new()
        {
            MaxTimeoutsInPeriod1 = Rules.MaxTimeoutsInPeriod1,
            MaxTimeoutsInPeriod2 = Rules.MaxTimeoutsInPeriod2,
            MaxTimeoutsInPeriod3 = Rules.MaxTimeoutsInPeriod3,
            MaxTimeoutsInPeriod4 = Rules.MaxTimeoutsInPeriod4,
            MaxTimeoutsInHalf1 = Rules.MaxTimeoutsInHalf1,
            MaxTimeoutsInHalf2 = Rules.MaxTimeoutsInHalf2,
            MaxTimeoutsInOvertime = Rules.MaxTimeoutsInOvertime,
            TimeoutCountingStyle = Rules.TimeoutCountingStyle,
            AvailableTimeoutTypes = Rules.AvailableTimeoutTypes,
            EliminateOneTimeoutIfNotTakenUntilLastTwoMinutes =
                Rules.EliminateOneTimeoutIfNotTakenUntilLastTwoMinutes,
        };

        /// <inheritdoc />
        [DataMember]
        public TurnoverRules Turnover { get; init; } = new()
        {
            IsTurnoverEnabled = true,
            IsCourtLocationSupported = true,
            Configuration = TurnoverConfiguration(),
        };

        /// <inheritdoc />
        [DataMember]
        public HeadCoachChallengeRules HeadCoachChallenge { get; init; } = new()
        {
            HeadCoachChallengeIsEnabled = Rules.HeadCoachChallengeIsEnabled,
            MaxHeadCoachChallengesPerTeam = Rules.MaxHeadCoachChallengesPerTeam,
            HeadCoachChallengeSubtypeRequired = Rule<bool>.Default(true),
            HeadCoachChallengeSubtypes = Rules.HeadCoachChallengeSubtypes,
        };

        /// <inheritdoc />
        [DataMember]
        public ShotRules Shot { get; init; } = new()
        {
            IsCourtLocationSupported = true,
            Configuration = FieldGoalConfiguration(),
        };

        /// <inheritdoc />
        [DataMember]
        public FreeThrowRules FreeThrow { get; init; } = new()
        {
            Configuration = FreeThrowConfiguration(),
        };

        /// <inheritdoc />
        [DataMember]
        public FoulRules Foul { get; init; } = new()
        {
            IsCourtLocationSupported = true,
            TechnicalFoulTypes = Rules.TechnicalFoulTypes,
            OffensiveTurnoverFoulTypes = Rules.OffensiveTurnoverFoulType,
            DisqualifyingFoulTypesNotRequiringLocation = Rules.DisqualifyingFoulTypesNotRequiringLocation,
            FoulsNotCountedTowardTeamFouls = Rules.FoulsNotCountedTowardTeamFouls,
            CompensationFoulTypesNotRequiringFoulOn =
                Rules.CompensationFoulTypesNotRequiringFoulOn,
            CompensationFoulTypesRequiringFoulOn =
                Rules.CompensationFoulTypesRequiringFoulOn,
            FoulsPerPlayerPerGame = Rules.FoulsPerPlayerPerGame,
            CoachEjectionLimit = Rules.CoachEjectionLimit,
            FoulsPerTeamBeforeBonus = Rules.FoulsPerTeamBeforeBonus,
            FoulsTechnical = Rules.FoulsTechnical,
            NumberOfTeamFoulsBeforeOneAndOne = Rules.NumberOfTeamFoulsBeforeOneAndOne,
            IsOneAndOneFreeThrowsEnabled = Rules.IsOneAndOneFreeThrowsEnabled,
            FoulsWithNoFoulOn = new Rule<FoulSubtype[]>
            {
                Value = Array.Empty<FoulSubtype>(),
            },
            DisqualificationRules = Rules.DisqualificationRules,
            ScoresheetFoulNotations = Rules.ScoresheetFoulNotations,
            FoulsWhichAreCompensationIfNoFreeThrows = Rules.FoulsWhichAreCompensationIfNoFreeThrows,
            FoulsNotChangingPossessionArrowOnPeriodStart = Rules.FoulsNotChangingPossessionArrowOnPeriodStart,
            Configuration = FoulConfiguration(),
        };

        /// <inheritdoc />
        [DataMember]
        public FightingFoulRules FightingFoul { get; init; } = new()
        {
            FightingFoulEnabled = false,
            HideIndividualFightingFouls = false,
            DefaultFightingFoulType = Rule<FoulSubtype>.Default(FoulSubtype.Fighting),
            FightingFoulTypes = Rule<FoulSubtype[]>.Default(Array.Empty<FoulSubtype>()),
            PenaltiesConfiguration = Rule<FightingFoulConfig[]>.Default(Array.Empty<FightingFoulConfig>()),
            BenchTechnicalIsAwardedRegardlessOfFightersCount = false,
        };

        /// <inheritdoc />
        [DataMember]
        public SetupRules Setup { get; init; } = new()
        {
            OfficialCardinalities = Rules.OfficialCardinalities(),
            TeamStaffCardinalities = Rules.TeamStaffCardinalities(),
            Configuration = SetupConfiguration(),
        };

        /// <inheritdoc />
        [DataMember]
        public ReportRules Report { get; init; } = new()
        {
            Configuration = new ReportConfiguration
            {
                QuickPrintReport = ReportType.AltavanBoxScore,
                PaperKind = PaperKind.Letter,
                PageMargins = new PageMargins
                {
                    Left = 5,
                    Right = 15,
                    Bottom = 19,
                    Top = null,
                },
                AvailableReports =
                [
                    ReportType.AltavanBoxScore,
                    ReportType.AltavanPlayByPlay,
                    ReportType.AltavanShotAreas,
                    ReportType.AltavanShotChart,
                    ReportType.AltavanLineUpAnalysis,
                    ReportType.AltavanRotationsSummary,
                    ReportType.AltavanPlayerPlusMinus,
                    ReportType.AltavanGameBook,
                    ReportType.AltavanSimpleBoxScore
                ],
            GameBook = new GameBookConfiguration
            {
                DefaultReports =
                [
                    ReportType.AltavanBoxScore,
                    ReportType.AltavanPlayByPlay
                ],
                AdditionalReports =
                [
                    ReportType.AltavanRotationsSummary,
                    ReportType.AltavanShotAreas,
                    ReportType.AltavanShotChart,
                    ReportType.AltavanLineUpAnalysis,
                    ReportType.AltavanPlayerPlusMinus
                ],
            },
            BoxScore = new BoxScoreConfiguration
            {
                DefaultBoxScoreReport = ReportType.StandardBoxScore,
            },
            Scoresheet = new ScoresheetConfiguration
            {
                IsUnofficialResultsWatermarkPermanent = true,
                Team = new TeamConfiguration
                {
                    MinimumPlayerRowsCount = 12,
                    ShowLicenseLastDigitsCount = 3,
                    InsertLicenseLeadingZeroes = true,
                },
                ReportInk = new ReportInkConfiguration
                {
                    RedInk = ColorTranslator.FromHtml("#B80101"),
                    BlueInk = ColorTranslator.FromHtml("#021DCD"),
                    BlackInk = Color.Black,
                    UseBlackInkInsteadOfBlue = false,
                },
                Timeouts = new TimeoutConfiguration
                {
                    FirstHalfTimeoutsCount = 2,
                    SecondHalfTimeoutsCount = 3,
                    OvertimesTimeoutsCount = 3,
                },
                RunningScore = new RunningScoreConfiguration
                {
                    MaxPoints = 160,
                    ColumnCount = 4,
                },
                Fouls = new FoulsConfiguration
                {
                    LastRegulationPeriodNumberInFirstHalf = 2,
                    PlayerRegularFoulsCount = 5,
                    CoachRegularFoulsCount = 3,
                },
            },
            },
        };

        /// <inheritdoc />
        [DataMember]
        public ScoreboardRules Scoreboard { get; init; } = new()
        {
            Configuration = new ScoreboardConfiguration
            {
                IsScoreboardEnabled = true,
                DoesScoreboardViewExist = false
            },
        };

        /// <inheritdoc />
        [DataMember]
        public FlagConfiguration Flag { get; init; } = new()
        {
            AheadOfPreviousGameActionFlagEnabled = true,
            EjectedPlayerFlagEnabled = true,
            FreeThrowNotLinkedToFoulFlagEnabled = true,
            GameClockZeroFlagEnabled = true,
            InvalidActionPossessionFlagEnabled = true,
            InvalidFreeThrowTeamFlagEnabled = true,
            InvalidGameTimeForThrowInFoulTypeFlagEnabled = false,
            InvalidHeadCoachChallengeFlagEnabled = true,
            InvalidSubstitutionFlagEnabled = true,
            MissingAssistFlagEnabled = true,
            PlayerNotOnCourtFlagEnabled = true,
            SequentialSubstitutionRemovalFlagEnabled = true,
            PlayerNotParticipatingFlagEnabled = false,
            PlayerDoubleParticipationFlagEnabled = false,
        };
    }
}
