/*
 * Builds a basketball ruleset tuned for keeping a paper-style scoresheet. The constructor fills
 * each of the twelve rule groups that the IGameRuleset properties expose. Period and clock
 * lengths, timeout limits, most foul settings and staff cardinalities come from the shared Rules
 * values; everything else is set inline. Rebounds, turnovers, ball possession, shooting direction,
 * court locations, the scoreboard and required game time are all switched off, and the scoresheet
 * is the only report offered. Each group is built once and exposed through init-only,
 * DataContract-serialized properties, so a caller can replace one group with a with expression or
 * an object initializer and keep the others.
 */
using System.Drawing;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Rulesets.Models;
using QuadeTra.LiveStats.Basketball.Rulesets.Models.Actions;
using QuadeTra.LiveStats.Basketball.Rulesets.Models.Games;
using QuadeTra.LiveStats.Basketball.Rulesets.Models.Reports;
using QuadeTra.LiveStats.Basketball.Rulesets.Models.Setups;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Challenges;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.FreeThrows;
using System.Diagnostics.CodeAnalysis;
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

namespace QuadeTra.LiveStats.Basketball.Rulesets.Defaults.Fiba;

/// <summary>
/// As a DataContract, only the [DataMember] properties below are serialized. As a sealed record,
/// two rulesets compare equal when their twelve groups compare equal under each group's own
/// equality.
/// </summary>
[ExcludeFromCodeCoverage]
[DataContract]
public sealed record ScoresheetRuleset : IGameRuleset
{
    /// <summary>
    /// Assigns a newly built object to every group, so a default-constructed ruleset has no null
    /// group. DataContractSerializer does not run constructors when it deserializes, so groups
    /// missing from serialized data do not fall back to these defaults.
    /// </summary>
    public ScoresheetRuleset()
    {
        // Possession is off in two places, PossessionHandling.None and IsBallPossessionEnabled
        // false, and neither the game nor overtime periods start with a jump ball. Rebounds are
        // disabled while the no-rebound option stays on. Five jump-ball situation reasons are
        // offered, and HeldBall is the only one listed for a turnover with steal. The positional
        // booleans passed to GameConfiguration are forwarded as they stand.
        Game = new GameRules
        {
            NumberOfPeriods = Rules.NumberOfPeriods,
            PeriodLengthInSeconds = Rules.PeriodLengthInSeconds,
            OverTimePeriodLengthInSeconds = Rules.OverTimePeriodLengthInSeconds,
            ShotClockLengthInSeconds = Rules.ShotClockLengthInSeconds,
            BreakHalfLengthInSeconds = Rules.BreakHalfLengthInSeconds,
            BreakPeriodLengthInSeconds = Rules.BreakPeriodLengthInSeconds,
            PossessionHandling = PossessionHandling.None,
            IsWrongBasketAllowed = false,
            IsDeadBallAfterJumpBallTeamRebound = false,
            IsDeadBallReboundAfterShotClockViolation = false,
            IsDeadBallReboundEnabled = false,
            IsNoReboundEnabled = true,
            AreReboundsEnabled = false,
            RegisterOffensiveReboundForShotClockViolation = false,
            JumpBallSituationReasons = new AvailableValues<JumpBallSituationReason>(
                JumpBallSituationReason.LodgedBall,
                JumpBallSituationReason.ContestedRebound,
                JumpBallSituationReason.OutOfBoundsRebound,
                JumpBallSituationReason.HeldBall,
                JumpBallSituationReason.OutOfBoundsLooseBall),
            JumpBallSituationReasonsTurnoverWithSteal = new SingleAvailableValue<JumpBallSituationReason>(
                JumpBallSituationReason.HeldBall),
            AddPeriodStartForFirstRegularPeriod = true,
            JumpBallStartsGame = false,
            JumpBallStartsOvertimePeriods = false,
            JumpBallTurnoverType = JumpBallTurnoverType.BallHandling,
            Configuration = Configurations.GameConfiguration(true, true, true, true, false, true, Location.Left,
                Location.Right, Location.Left, false),
            IsShootingDirectionEnabled = false,
            IsShootingDirectionAtHalftimeUpdateEnabled = false,
            IsTeamBenchLocationEnabled = false,
            IsGameTimeRequired = false,
            ActionsWithGameTimeAutomaticOrderingEnabled = false,
            IsBallPossessionEnabled = false
        };

        // Every timeout limit and the counting style come from Rules. The timeout boxes drawn on
        // the scoresheet (2, 3 and 3 in the report configuration below) are separate literals, so
        // changing a limit here does not change what the sheet prints.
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
            EliminateOneTimeoutIfNotTakenUntilLastTwoMinutes =
                Rules.EliminateOneTimeoutIfNotTakenUntilLastTwoMinutes
        };

        // Turnovers are disabled, but the group still gets a default TurnoverConfiguration so that
        // consumers reading Turnover.Configuration do not meet a null.
        Turnover = new TurnoverRules
        {
            IsTurnoverEnabled = false,
            IsCourtLocationSupported = false,
            Configuration = Configurations.TurnoverConfiguration()
        };

        // Enablement and the per-team maximum come from Rules. The subtype list is empty and a
        // subtype is not required, so a recorded challenge carries no subtype.
        HeadCoachChallenge = new HeadCoachChallengeRules
        {
            HeadCoachChallengeIsEnabled = Rules.HeadCoachChallengeIsEnabled,
            MaxHeadCoachChallengesPerTeam = Rules.MaxHeadCoachChallengesPerTeam,
            HeadCoachChallengeSubtypeRequired = Rule<bool>.Default(false),
            HeadCoachChallengeSubtypes = Rule<HeadCoachChallengeSubtype[]>.Default([])
        };

        // Shots are recorded without a court location, using the default field-goal configuration.
        Shot = new ShotRules
        {
            IsCourtLocationSupported = false,
            Configuration = Configurations.FieldGoalConfiguration()
        };

        // Only the configuration is set; any other free-throw settings keep the FreeThrowRules
        // defaults.
        FreeThrow = new FreeThrowRules
        {
            Configuration = Configurations.FreeThrowConfiguration()
        };

        // Most foul limits and type lists come from Rules. FoulsWithNoFoulOn is set inline with
        // twelve subtypes, covering personal, disqualifying, technical, unsportsmanlike, bench and
        // coach technicals with their category variants, flagrant and disruptive.
        // FoulsWhichAreCompensationIfNoFreeThrows is empty, so no foul type is treated that way
        // here. Court location is not recorded for fouls.
        Foul = new FoulRules
        {
            IsCourtLocationSupported = false,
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
                Value =
                [
                    FoulSubtype.Personal,
                    FoulSubtype.Disqualifying,
                    FoulSubtype.Technical,
                    FoulSubtype.Unsportsmanlike,
                    FoulSubtype.BenchTechnical,
                    FoulSubtype.CoachTechnical,
                    FoulSubtype.BenchTechnicalCategory1,
                    FoulSubtype.CoachTechnicalCategory1,
                    FoulSubtype.TechnicalCategory1,
                    FoulSubtype.TechnicalCategory2,
                    FoulSubtype.Flagrant,
                    FoulSubtype.Disruptive
                ]
            },
            DisqualificationRules = Rules.DisqualificationRules,
            ScoresheetFoulNotations = Rules.ScoresheetFoulNotations,
            FoulsWhichAreCompensationIfNoFreeThrows = Rule<FoulSubtype[]>.Default([]),
            FoulsNotChangingPossessionArrowOnPeriodStart = Rules.FoulsNotChangingPossessionArrowOnPeriodStart,
            Configuration = Configurations.FoulConfiguration(true, true, false)
        };

        // Fighting fouls are enabled with three types, and Fighting is the default; individual
        // fighting fouls are hidden. The bench technical is awarded whatever the number of
        // fighters. The penalty list below has four entries and none for plain Fighting.
        FightingFoul = new FightingFoulRules
        {
            FightingFoulEnabled = true,
            HideIndividualFightingFouls = true,
            DefaultFightingFoulType = Rule<FoulSubtype>.Default(FoulSubtype.Fighting),
            FightingFoulTypes = new Rule<FoulSubtype[]>
            {
                Value =
                [
                    FoulSubtype.Fighting,
                    FoulSubtype.FightingActiveInvolvement,
                    FoulSubtype.FightingLeavingBenchArea
                ]
            },
            BenchTechnicalIsAwardedRegardlessOfFightersCount = true,
            PenaltiesConfiguration = new Rule<FightingFoulConfig[]>
            {
                Value =
                [
                    new FightingFoulConfig
                    {
                        // Active involvement and both bench technical variants award 2 free throws
                        // each. Leaving the bench area awards 0, so it is still listed but yields
                        // no shots.
                        Type = FoulSubtype.FightingActiveInvolvement,
                        FreeThrowsAwarded = 2
                    },
                    new FightingFoulConfig
                    {
                        Type = FoulSubtype.FightingLeavingBenchArea,
                        FreeThrowsAwarded = 0
                    },
                    new FightingFoulConfig
                    {
                        Type = FoulSubtype.BenchTechnical,
                        FreeThrowsAwarded = 2
                    },
                    new FightingFoulConfig
                    {
                        Type = FoulSubtype.BenchTechnicalCategory1,
                        FreeThrowsAwarded = 2
                    }
                ]
            }
        };

        // Each official type has Min equal to Max. The referee, both numbered umpires, timekeeper,
        // scorekeeper, assistant scorekeeper and shot clock operator are each exactly 1, a crew of
        // seven. The generic Umpire is fixed at 0, so that role cannot be filled alongside Umpire1
        // and Umpire2. Team staff limits come from Rules, and the positional booleans are
        // forwarded to SetupConfiguration as they stand.
        Setup = new SetupRules
        {
            OfficialCardinalities = new AvailableValues<OfficialsCardinality>(
                new OfficialsCardinality
                {
                    OfficialType = OfficialType.Referee,
                    Max = 1,
                    Min = 1,
                },
                new OfficialsCardinality
                {
                    OfficialType = OfficialType.Umpire1,
                    Max = 1,
                    Min = 1
                },
                new OfficialsCardinality
                {
                    OfficialType = OfficialType.Umpire2,
                    Max = 1,
                    Min = 1
                },
                new OfficialsCardinality
                {
                    OfficialType = OfficialType.Umpire,
                    Max = 0,
                    Min = 0
                },
                new OfficialsCardinality
                {
                    OfficialType = OfficialType.Timekeeper,
                    Min = 1,
                    Max = 1
                },
                new OfficialsCardinality
                {
                    OfficialType = OfficialType.Scorekeeper,
                    Min = 1,
                    Max = 1
                },
                new OfficialsCardinality
                {
                    OfficialType = OfficialType.AsstScorekeeper,
                    Min = 1,
                    Max = 1
                },
                new OfficialsCardinality
                {
                    OfficialType = OfficialType.ShotClockOperator,
                    Min = 1,
                    Max = 1
                }
            ),
            TeamStaffCardinalities = Rules.TeamStaffCardinalities(),
            Configuration = Configurations.SetupConfiguration(
                false,
                false,
                true,
                true,
                false,
                false,
                true
            )
        };

        // The scoresheet is the quick-print report and the only available one, and the game book
        // lists no reports. Pages are A4 with only the bottom margin set; the other margins are
        // null. Player rows are padded to at least 12, and licence numbers show their last 3
        // digits with leading zeroes inserted. Ink colours are parsed from HTML colour strings by
        // ColorTranslator; with UseBlackInkInsteadOfBlue false, the blue ink stays in use. The
        // running score holds 160 points across 4 columns. The first half ends after period 2. The
        // sheet's 5 player and 3 coach foul boxes are literals, independent of
        // Rules.FoulsPerPlayerPerGame and Rules.CoachEjectionLimit.
        Report = new ReportRules
        {
            Configuration = new ReportConfiguration
            {
                QuickPrintReport = ReportType.Scoresheet,
                PaperKind = PaperKind.A4,
                PageMargins = new PageMargins
                {
                    Bottom = 25.4F,
                    Top = null,
                    Left = null,
                    Right = null
                },
                AvailableReports = new SingleAvailableValue<ReportType>(ReportType.Scoresheet),
                GameBook = new GameBookConfiguration
                {
                    DefaultReports = [],
                    AdditionalReports = []
                },
                BoxScore = new BoxScoreConfiguration
                {
                    DefaultBoxScoreReport = ReportType.StandardBoxScore
                },
                Scoresheet = new ScoresheetConfiguration
                {
                    IsUnofficialResultsWatermarkPermanent = false,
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
                    RunningScore = new RunningScoreConfiguration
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

        // No scoreboard is driven and no scoreboard view exists, which matches the game rules
        // where game time is not required.
        Scoreboard = new ScoreboardRules
        {
            Configuration = new ScoreboardConfiguration
            {
                IsScoreboardEnabled = false,
                DoesScoreboardViewExist = false
            }
        };

        // Six of the fourteen validation flags are on: ejected player, free throw not linked to a
        // foul, invalid free-throw team, invalid head coach challenge, player not participating
        // and double participation. The flags about the game clock, possession and game-time
        // ordering are off, in line with the game rules above where game time is optional and
        // possession is disabled.
        Flag = new FlagConfiguration
        {
            AheadOfPreviousGameActionFlagEnabled = false,
            EjectedPlayerFlagEnabled = true,
            FreeThrowNotLinkedToFoulFlagEnabled = true,
            GameClockZeroFlagEnabled = false,
            InvalidActionPossessionFlagEnabled = false,
            InvalidFreeThrowTeamFlagEnabled = true,
            InvalidGameTimeForThrowInFoulTypeFlagEnabled = false,
            InvalidHeadCoachChallengeFlagEnabled = true,
            InvalidSubstitutionFlagEnabled = false,
            MissingAssistFlagEnabled = false,
            PlayerNotOnCourtFlagEnabled = false,
            SequentialSubstitutionRemovalFlagEnabled = false,
            PlayerNotParticipatingFlagEnabled = true,
            PlayerDoubleParticipationFlagEnabled = true
        };
    }

    /// <summary>
    /// Carries the period, clock, jump-ball and possession settings built in the constructor; a
    /// with expression can swap it without touching the other eleven groups.
    /// </summary>
    [DataMember]
    public GameRules Game { get; init; }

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
    /// Per-player and team foul limits live here, while the foul boxes printed on the scoresheet
    /// live under Report, so the two must be changed together.
    /// </summary>
    [DataMember]
    public FoulRules Foul { get; init; }

    [DataMember]
    public FightingFoulRules FightingFoul { get; init; }

    [DataMember]
    public SetupRules Setup { get; init; }

    /// <summary>
    /// Holds the scoresheet layout. A replacement ReportRules must supply its own Configuration, or
    /// the scoresheet settings above are lost.
    /// </summary>
    [DataMember]
    public ReportRules Report { get; init; }

    [DataMember]
    public ScoreboardRules Scoreboard { get; init; }

    /// <summary>
    /// Any switch left unset in a replacement FlagConfiguration takes that type's default rather
    /// than the values chosen in the constructor.
    /// </summary>
    [DataMember]
    public FlagConfiguration Flag { get; init; }
}
