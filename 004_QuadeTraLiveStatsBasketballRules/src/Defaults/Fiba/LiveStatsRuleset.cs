/*
 * Builds a fixed FIBA-style set of basketball rules as one serializable record that implements
 * IGameRuleset. The parameterless constructor fills each of the twelve rule sections: game,
 * timeouts, turnovers, head coach challenges, shots, free throws, fouls, fighting fouls, setup,
 * reports, scoreboard and validation flags. Many values come from the shared `Rules` members and
 * the `Configurations` factory methods, and the rest are written inline as literals. Every section
 * is an init-only property, so a caller can replace a section through an object initializer or a
 * `with` expression after the constructor has run.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Rulesets.Models;
using QuadeTra.LiveStats.Basketball.Rulesets.Models.Actions;
using QuadeTra.LiveStats.Basketball.Rulesets.Models.Games;
using QuadeTra.LiveStats.Basketball.Rulesets.Models.Reports;
using QuadeTra.LiveStats.Basketball.Rulesets.Models.Setups;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Challenges;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.FreeThrows;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Fouls;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Shots;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Timeouts;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Turnovers;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Flags;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Games;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Reports;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Reports.Scoresheet;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Scoreboards;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Setups;

namespace QuadeTra.LiveStats.Basketball.Rulesets.Defaults.Fiba
{
    /// <summary>
    /// Excluded from coverage collection; the type has no branches, only assignments of fixed
    /// values.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [DataContract]
    public sealed record LiveStatsRuleset : IGameRuleset
    {
        /// <summary>
        /// This constructor is where all of the record's default values are set; a section that is
        /// not assigned here would stay null.
        /// </summary>
        public LiveStatsRuleset()
        {
            // Game length, shot clock and break lengths are read from `Rules`, and the behavioural
            // switches are fixed here. Rebounds and explicit no-rebound entries are on, while
            // every dead-ball rebound option is off. Of the five jump-ball reasons, only HeldBall
            // also appears in the turnover-with-steal list, so that list stays a subset of the
            // first. A jump ball starts the game but not overtime periods, and the home team's
            // default shooting side is Left.
            Game = new GameRules
            {
                NumberOfPeriods = Rules.NumberOfPeriods,
                PeriodLengthInSeconds = Rules.PeriodLengthInSeconds,
                OverTimePeriodLengthInSeconds = Rules.OverTimePeriodLengthInSeconds,
                ShotClockLengthInSeconds = Rules.ShotClockLengthInSeconds,
                BreakHalfLengthInSeconds = Rules.BreakHalfLengthInSeconds,
                BreakPeriodLengthInSeconds = Rules.BreakPeriodLengthInSeconds,
                PossessionHandling = PossessionHandling.Fiba,
                IsWrongBasketAllowed = false,
                IsDeadBallAfterJumpBallTeamRebound = false,
                IsDeadBallReboundAfterShotClockViolation = false,
                IsDeadBallReboundEnabled = false,
                IsNoReboundEnabled = true,
                AreReboundsEnabled = true,
                RegisterOffensiveReboundForShotClockViolation = false,
                JumpBallSituationReasons =
                [
                    JumpBallSituationReason.LodgedBall, JumpBallSituationReason.ContestedRebound,
                    JumpBallSituationReason.OutOfBoundsRebound, JumpBallSituationReason.HeldBall,
                    JumpBallSituationReason.OutOfBoundsLooseBall,
                ],
                JumpBallSituationReasonsTurnoverWithSteal = [JumpBallSituationReason.HeldBall],
                AddPeriodStartForFirstRegularPeriod = false,
                JumpBallStartsGame = true,
                JumpBallStartsOvertimePeriods = false,
                JumpBallTurnoverType = JumpBallTurnoverType.BallHandling,
                Configuration = Configurations.GameConfiguration(
                    isPlayerPointsVisible: true,
                    arePostGameSignaturesEnabled: false,
                    isGameProtestEnabled: false,
                    arePreGameSignaturesEnabled: false,
                    isStartingFiveSelectionRestrictedToPreGame: false,
                    canDeclarePartialStartingFiveDuringGameSetup: false,
                    defaultHomeTeamShootingDirection: Location.Left,
                    defaultHomeTeamBenchLocation: Location.Undefined,
                    defaultTeamSide: Location.Left,
                    isClockEnabled: true),
                IsShootingDirectionEnabled = true,
                IsShootingDirectionAtHalftimeUpdateEnabled = true,
                IsTeamBenchLocationEnabled = true,
                IsGameTimeRequired = true,
                ActionsWithGameTimeAutomaticOrderingEnabled = true,
                IsBallPossessionEnabled = true
            };

            // Every timeout limit, counting style and timeout type is taken from `Rules`. The
            // scoresheet timeout box counts further down in Report are separate literals, so
            // changing the limits in `Rules` leaves the printed scoresheet layout unchanged unless
            // both places are edited.
            Timeout = new TimeoutRules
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
                EliminateOneTimeoutIfNotTakenUntilLastTwoMinutes = Rules.EliminateOneTimeoutIfNotTakenUntilLastTwoMinutes
            };

            // Turnovers are recorded with a court location, and the configuration comes from the
            // factory's argument-less default.
            Turnover = new TurnoverRules
            {
                IsTurnoverEnabled = true,
                IsCourtLocationSupported = true,
                Configuration = Configurations.TurnoverConfiguration()
            };

            // All challenge settings come from `Rules` except the subtype requirement, which is
            // built inline as `Rule<bool>.Default(true)`.
            HeadCoachChallenge = new HeadCoachChallengeRules
            {
                HeadCoachChallengeIsEnabled = Rules.HeadCoachChallengeIsEnabled,
                MaxHeadCoachChallengesPerTeam = Rules.MaxHeadCoachChallengesPerTeam,
                HeadCoachChallengeSubtypeRequired = Rule<bool>.Default(true),
                HeadCoachChallengeSubtypes = Rules.HeadCoachChallengeSubtypes,
            };

            // Shots accept a court location, and their configuration comes from the factory's
            // default field-goal settings.
            Shot = new ShotRules
            {
                IsCourtLocationSupported = true,
                Configuration = Configurations.FieldGoalConfiguration()
            };

            // Only the free-throw configuration is set; every other member of FreeThrowRules keeps
            // its own default.
            FreeThrow = new FreeThrowRules
            {
                Configuration = Configurations.FreeThrowConfiguration()
            };

            // Foul limits, bonus thresholds, one-and-one settings and foul-type lists are
            // forwarded from `Rules` under the names they have there. FoulsWithNoFoulOn is the
            // exception and is built inline. Its Value lists only Disqualifying, while its
            // Wheelchair member is an empty array, so the two variants differ. The display
            // configuration turns on the disqualification warning and the team bonus notice, and
            // turns off legacy foul types.
            Foul = new FoulRules
            {
                IsCourtLocationSupported = true,
                TechnicalFoulTypes = Rules.TechnicalFoulTypes,
                OffensiveTurnoverFoulTypes = Rules.OffensiveTurnoverFoulType,
                DisqualifyingFoulTypesNotRequiringLocation = Rules.DisqualifyingFoulTypesNotRequiringLocation,
                FoulsNotCountedTowardTeamFouls = Rules.FoulsNotCountedTowardTeamFouls,
                CompensationFoulTypesNotRequiringFoulOn = Rules.CompensationFoulTypesNotRequiringFoulOn,
                CompensationFoulTypesRequiringFoulOn = Rules.CompensationFoulTypesRequiringFoulOn,
                FoulsPerPlayerPerGame = Rules.FoulsPerPlayerPerGame,
                CoachEjectionLimit = Rules.CoachEjectionLimit,
                FoulsPerTeamBeforeBonus = Rules.FoulsPerTeamBeforeBonus,
                FoulsTechnical = Rules.FoulsTechnical,
                NumberOfTeamFoulsBeforeOneAndOne = Rules.NumberOfTeamFoulsBeforeOneAndOne,
                IsOneAndOneFreeThrowsEnabled = Rules.IsOneAndOneFreeThrowsEnabled,
                FoulsWithNoFoulOn = new Rule<FoulSubtype[]>
                {
                    Value = new[]
                    {
                        FoulSubtype.Disqualifying
                    },
                    Wheelchair = Array.Empty<FoulSubtype>()
                },
                DisqualificationRules = Rules.DisqualificationRules,
                ScoresheetFoulNotations = Rules.ScoresheetFoulNotations,
                FoulsWhichAreCompensationIfNoFreeThrows = Rules.FoulsWhichAreCompensationIfNoFreeThrows,
                FoulsNotChangingPossessionArrowOnPeriodStart = Rules.FoulsNotChangingPossessionArrowOnPeriodStart,
                Configuration = Configurations.FoulConfiguration(
                    shouldDisplayDisqualifiedTeamMemberWarning: true,
                    shouldDisplayTeamBonusNotification: true,
                    isLegacyFoulTypesAvailable: false)
            };

            // Fighting fouls are switched off and FightingFoulTypes is an empty array. The default
            // type and the penalty table are still filled in, so the section only needs the
            // enabled flag changed to take effect. PenaltiesConfiguration sets only Value, and its
            // Wheelchair member is left unassigned.
            FightingFoul = new FightingFoulRules
            {
                FightingFoulEnabled = false,
                HideIndividualFightingFouls = false,
                DefaultFightingFoulType = Rule<FoulSubtype>.Default(FoulSubtype.Fighting),
                FightingFoulTypes = Rule<FoulSubtype[]>.Default(Array.Empty<FoulSubtype>()),
                BenchTechnicalIsAwardedRegardlessOfFightersCount = true,
                PenaltiesConfiguration = new Rule<FightingFoulConfig[]>
                {
                    Value = new[]
                    {
                        new FightingFoulConfig
                        {
                            // Active involvement in a fight awards 2 free throws, and leaving the
                            // bench area awards 0. In both cases the bench technical is still
                            // given regardless of how many team members fought, as set by the flag
                            // above.
                            Type = FoulSubtype.FightingActiveInvolvement,
                            FreeThrowsAwarded = 2
                        },
                        new FightingFoulConfig
                        {
                            Type = FoulSubtype.FightingLeavingBenchArea,
                            FreeThrowsAwarded = 0
                        }
                    }
                }
            };

            // The official cardinalities require one referee, one commissioner and exactly two
            // umpires, with an optional technical delegate. That gives a crew of 4 at minimum and
            // 5 at most. Assigning Umpire 1 and Umpire 2 by sequence relies on the umpire count
            // being fixed at 2. Staff cardinalities come from `Rules`, and the license checks,
            // team advantage and report footer are all off.
            Setup = new SetupRules
            {
                OfficialCardinalities =
                [
                    new OfficialsCardinality { OfficialType = OfficialType.Referee, Max = 1, Min = 1 },
                    new OfficialsCardinality { OfficialType = OfficialType.Commissioner, Max = 1, Min = 1 },
                    new OfficialsCardinality { OfficialType = OfficialType.TechnicalDelegate, Max = 1, Min = 0 },
                    new OfficialsCardinality { OfficialType = OfficialType.Umpire, Max = 2, Min = 2 },
                ],
                TeamStaffCardinalities = Rules.TeamStaffCardinalities(),
                Configuration = Configurations.SetupConfiguration(
                    isPlayerLicenseRequired: false,
                    isCoachLicenseRequired: false,
                    isTeamAdvantageEnabled: false,
                    assignUmpire1AndUmpire2BySequence: true,
                    isReportFooterEnabled: false,
                    isReportInternationalNamesEnabled: false,
                    isPregamePlayerAsCoachSelectionEnabled: false)
            };

            // FibaBoxScore is the quick-print report and the default box score, and it also
            // appears in AvailableReports. The page margins set only the bottom value of 25.4, and
            // the other three are null. Both game book lists are empty. The scoresheet reserves at
            // least 12 player rows and shows the last 3 license digits with leading zeroes. It
            // uses inks parsed from HTML colour strings by ColorTranslator. Timeout boxes are 2
            // for the first half, 3 for the second half and 3 for overtime, and the running score
            // goes up to 160 points over 4 columns. Periods 1 and 2 form the first half, and the
            // foul boxes allow 5 per player and 3 per coach.
            Report = new ReportRules
            {
                Configuration = new ReportConfiguration
                {
                    QuickPrintReport = ReportType.FibaBoxScore,
                    PaperKind = PaperKind.A4,
                    PageMargins = new PageMargins { Top = null, Bottom = 25.4f, Left = null, Right = null },
                    AvailableReports =
                    [
                        ReportType.AdvancedBoxScore,
                        ReportType.AdvancedSinglePageBoxScore,
                        ReportType.StandardBoxScore,
                        ReportType.Scoresheet,
                        ReportType.FibaBoxScore,
                        ReportType.FibaLineUpAnalysis,
                        ReportType.FibaPlayByPlay,
                        ReportType.FibaPlayByPlayScoring,
                        ReportType.FibaPlayerEvaluation,
                        ReportType.FibaPlayerPlusMinus,
                        ReportType.FibaQuarterByQuarter,
                        ReportType.FibaRotationsSummary,
                        ReportType.FibaStartList,
                        ReportType.FibaShotAreas,
                        ReportType.FibaShotChart
                    ],
                    GameBook = new GameBookConfiguration
                    {
                        DefaultReports = Array.Empty<ReportType>(),
                        AdditionalReports = Array.Empty<ReportType>()
                    },
                    BoxScore = new BoxScoreConfiguration
                    {
                        DefaultBoxScoreReport = ReportType.FibaBoxScore
                    },
                    Scoresheet = new ScoresheetConfiguration
                    {
                        IsUnofficialResultsWatermarkPermanent = true,
                        Team = new TeamConfiguration
                        {
                            MinimumPlayerRowsCount = 12,
                            ShowLicenseLastDigitsCount = 3,
                            InsertLicenseLeadingZeroes = true
                        },
                        ReportInk = new ReportInkConfiguration
                        {
                            RedInk = ColorTranslator.FromHtml("#B80101"),
                            BlueInk = ColorTranslator.FromHtml("#021DCD"),
                            BlackInk = Color.Black,
                            UseBlackInkInsteadOfBlue = false
                        },
                        Timeouts = new TimeoutConfiguration
                        {
                            FirstHalfTimeoutsCount = 2,
                            SecondHalfTimeoutsCount = 3,
                            OvertimesTimeoutsCount = 3
                        },
                        RunningScore = new RunningScoreConfiguration()
                        {
                            MaxPoints = 160,
                            ColumnCount = 4
                        },
                        Fouls = new FoulsConfiguration
                        {
                            LastRegulationPeriodNumberInFirstHalf = 2,
                            PlayerRegularFoulsCount = 5,
                            CoachRegularFoulsCount = 3
                        }
                    }
                }
            };

            // Turns on the scoreboard and marks that a scoreboard view exists for this ruleset.
            Scoreboard = new ScoreboardRules
            {
                Configuration = new ScoreboardConfiguration()
                {
                    IsScoreboardEnabled = true,
                    DoesScoreboardViewExist = true
                }
            };

            // Of the fourteen validation flags, all are on except
            // PlayerNotParticipatingFlagEnabled, which is off.
            Flag = new FlagConfiguration
            {
                AheadOfPreviousGameActionFlagEnabled = true,
                EjectedPlayerFlagEnabled = true,
                FreeThrowNotLinkedToFoulFlagEnabled = true,
                GameClockZeroFlagEnabled = true,
                InvalidActionPossessionFlagEnabled = true,
                InvalidFreeThrowTeamFlagEnabled = true,
                InvalidGameTimeForThrowInFoulTypeFlagEnabled = true,
                InvalidHeadCoachChallengeFlagEnabled = true,
                InvalidSubstitutionFlagEnabled = true,
                MissingAssistFlagEnabled = true,
                PlayerDoubleParticipationFlagEnabled = true,
                PlayerNotOnCourtFlagEnabled = true,
                PlayerNotParticipatingFlagEnabled = false,
                SequentialSubstitutionRemovalFlagEnabled = true,
            };
        }

        /// <summary>
        /// Each section is a DataMember, so it is written and read by data-contract serialization.
        /// DataContractSerializer does not run constructors when it reads, so a section missing
        /// from the stored data comes back null instead of taking the defaults above.
        /// </summary>
        [DataMember]
        public GameRules Game { get; init; }
        /// <summary>
        /// Holds the timeout limits copied from `Rules` in the constructor.
        /// </summary>
        [DataMember]
        public TimeoutRules Timeout { get; init; }
        [DataMember]
        public TurnoverRules Turnover { get; init; }
        [DataMember]
        public HeadCoachChallengeRules HeadCoachChallenge { get; init; }
        [DataMember]
        public ShotRules Shot { get; init; }
        [DataMember]
        public FreeThrowRules FreeThrow { get; init; }
        /// <summary>
        /// Holds the foul rules, including the inline FoulsWithNoFoulOn list whose wheelchair
        /// variant is empty.
        /// </summary>
        [DataMember]
        public FoulRules Foul { get; init; }
        /// <summary>
        /// Holds the fighting-foul rules, which stay inactive while FightingFoulEnabled is false.
        /// </summary>
        [DataMember]
        public FightingFoulRules FightingFoul { get; init; }
        [DataMember]
        public SetupRules Setup { get; init; }
        /// <summary>
        /// Holds the report settings, including the scoresheet literals that are kept apart from
        /// the Timeout and Foul sections.
        /// </summary>
        [DataMember]
        public ReportRules Report { get; init; }
        [DataMember]
        public ScoreboardRules Scoreboard { get; init; }
        /// <summary>
        /// The flag section is typed as a configuration object directly rather than a rules type
        /// wrapping one, unlike the other sections.
        /// </summary>
        [DataMember]
        public FlagConfiguration Flag { get; init; }
    }
}
